/*
 * Holds configuration values: two phone-related strings, a flag for keeping only entries that have
 * a phone, three minimum and maximum integer pairs for list, next-page and detail intervals, and a
 * URL filter string. Each property reads and writes its own private backing field with no checks,
 * so a value set after construction replaces the constructor default exactly as given.
 */
namespace Obsalin;

public class AppSettings
{
    string phoneFormat;

    string filterPhoneInitial;

    bool isSaveOnlyHasPhone;

    /// <summary>
    /// Each Min/Max pair is stored independently; nothing here keeps a Min at or below its matching
    /// Max.
    /// </summary>
    int intervalListMin;

    int intervalListMax;

    int intervalNextPageMin;

    int intervalNextPageMax;

    int intervalDetailMin;

    int intervalDetailMax;

    string filterUrls;

    public string PhoneFormat
    {
        get
        {
            return phoneFormat;
        }
        set
        {
            phoneFormat = value;
        }
    }

    public string FilterPhoneInitial
    {
        get
        {
            return filterPhoneInitial;
        }
        set
        {
            filterPhoneInitial = value;
        }
    }

    public bool IsSaveOnlyHasPhone
    {
        get
        {
            return isSaveOnlyHasPhone;
        }
        set
        {
            isSaveOnlyHasPhone = value;
        }
    }

    public int IntervalListMin
    {
        get
        {
            return intervalListMin;
        }
        set
        {
            intervalListMin = value;
        }
    }

    public int IntervalListMax
    {
        get
        {
            return intervalListMax;
        }
        set
        {
            intervalListMax = value;
        }
    }

    public int IntervalNextPageMin
    {
        get
        {
            return intervalNextPageMin;
        }
        set
        {
            intervalNextPageMin = value;
        }
    }

    public int IntervalNextPageMax
    {
        get
        {
            return intervalNextPageMax;
        }
        set
        {
            intervalNextPageMax = value;
        }
    }

    public int IntervalDetailMin
    {
        get
        {
            return intervalDetailMin;
        }
        set
        {
            intervalDetailMin = value;
        }
    }

    public int IntervalDetailMax
    {
        get
        {
            return intervalDetailMax;
        }
        set
        {
            intervalDetailMax = value;
        }
    }

    public string FilterUrls
    {
        get
        {
            return filterUrls;
        }
        set
        {
            filterUrls = value;
        }
    }

    /// <summary>
    /// Gives every property a starting value, so a new instance is usable without further setup.
    /// The three strings are whatever Module1.SERT returns for its string and integer arguments.
    /// </summary>
    public AppSettings()
    {
        PhoneFormat = Module1.SERT("", 620698685);
        FilterPhoneInitial = Module1.SERT("ڌ", 1555433150);
        IsSaveOnlyHasPhone = false;
        // All three interval pairs start at the same range, 1 to 5.
        IntervalListMin = 1;
        IntervalListMax = 5;
        IntervalNextPageMin = 1;
        IntervalNextPageMax = 5;
        IntervalDetailMin = 1;
        IntervalDetailMax = 5;
        FilterUrls = Module1.SERT("", 1725587817);
    }
}
