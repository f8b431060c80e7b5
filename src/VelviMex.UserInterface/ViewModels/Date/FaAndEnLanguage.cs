/*
 * These nested classes mirror the time service reply that AuthenticationMiddleware reads. The
 * middleware uses only date.other.gregorian.usual.en and parses it with the en-US culture as
 * today's date.
 */
namespace VelviMex.UserInterface.ViewModels.Date;

/// <summary>
/// Each value is held twice, under fa and under en.
/// </summary>
public class FaAndEnLanguage
{
    public string fa { get; set; }

    public string en { get; set; }
}

public class DateFullIsoAndUnsual
{
    public FaAndEnLanguage iso { get; set; }

    public FaAndEnLanguage usual { get; set; }
}

public class DateFull
{
    public DateFullIsoAndUnsual official { get; set; }

    public DateFullIsoAndUnsual unofficial { get; set; }
}

public class Dateother
{
    public DateFullIsoAndUnsual gregorian { get; set; }

    public DateFullIsoAndUnsual ghamari { get; set; }
}

public class date
{
    public DateFull full { get; set; }

    public Dateother other { get; set; }
}

/// <summary>
/// The root object of the reply. A null at any step of the path the middleware reads throws there
/// and ends in a 403.
/// </summary>
public class KeybitDate
{
    public FaAndEnLanguage unix { get; set; }

    public FaAndEnLanguage timestamp { get; set; }

    public FaAndEnLanguage timezone { get; set; }

    public FaAndEnLanguage season { get; set; }

    public FaAndEnLanguage time12 { get; set; }

    public FaAndEnLanguage time24 { get; set; }

    public date date { get; set; }
}
