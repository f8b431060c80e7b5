namespace VelviMex.Core.Domian
{
    /// <summary>
    /// Named configuration value kept in the database.
    /// </summary>
    public class Setting
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
