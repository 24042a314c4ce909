using System;

/// <summary>
/// Additional info about ad unit: only name (key) and optional parameters (custom dictionary with some values, such as network group name - dynamic).
/// </summary>
public struct Ad
{
    private string adName;
    private string adLocation;
    private string adParams;

    /// <summary>
    /// Any of these characters ends the name and starts the params. '@' also introduces a location.
    /// </summary>
    private static readonly char[] separators = new char[]{'!', '@', '#', '$', '%', '^', '&', '*', '|', '?', '+', '='};

    /// <summary>
    /// Initializes a new instance of the <see cref="Ad"/> struct.
    /// </summary>
    /// <param name="name">
    /// Name of the Ad.
    /// </param>
    public Ad(string name)
    {
        // "Promo!x@home#y" gives name "Promo", params "!x@home#y" and location "home": the text
        // after '@' up to the next separator or the end.
        int firstIndex = name.IndexOfAny(separators);

        // With no separator, the whole string is the name and the other fields are empty.
        if (firstIndex == -1)
        {
            adName = name;
            adParams = string.Empty;
            adLocation = string.Empty;
        }
        else
        {
            adName = name.Substring(0, firstIndex);
            adParams = name.Substring(firstIndex);

            int locationIndex = adParams.IndexOf('@');

            if (locationIndex == -1)
            {
                adLocation = string.Empty;
            }
            else
            {
                int locationEnd = adParams.IndexOfAny(separators, locationIndex + 1);

                if (locationEnd == -1)
                {
                    locationEnd = adParams.Length;
                }
                adLocation = adParams.Substring(locationIndex + 1, locationEnd - locationIndex - 1);
            }
        }
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name
    {
        get
        {
            return adName;
        }
    }

    /// <summary>
    /// Gets the location.
    /// </summary>
    /// <value>
    /// The location.
    /// </value>
    public string Location
    {
        get
        {
            return adLocation;
        }
    }

    /// <summary>
    /// Gets the params.
    /// </summary>
    /// <value>
    /// The params.
    /// </value>
    public string Params
    {
        get
        {
            return adParams;
        }
    }
}
