/*
 * Contract for Institute records scoped by application id. It lists them all or per application,
 * looks up and deletes by application id plus system name, inserts and updates, and builds an
 * existence message.
 */
using VelviMex.Core.Domian;
using System;
using System.Collections.Generic;

namespace VelviMex.Services.Institutes
{
    public interface IInstituteService
    {
         IList<Institute> GetAll();
         IList<Institute> GetAllByApplication(int applicationId);
         Institute GetBySystemName(int applicationId, string systemName);
         string ExistMessage(Institute institute);
         Int32 Insert(Institute institute);
         void Update(Institute institute);
         void Delete(Int32 applicationId, String systemName);
         Int32 NsSystem();
    }
}
