namespace Raldero.connect.core.Clients;

using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Text.RegularExpressions;

public class AdressenType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _HausNr;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Ort;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Plz;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Postfach;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Straße;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Zustellzusatz;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string HausNr
    {
        get
        {
            return this._HausNr;
        }
        set
        {
            this._HausNr = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Ort
    {
        get
        {
            return this._Ort;
        }
        set
        {
            this._Ort = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Plz
    {
        get
        {
            return this._Plz;
        }
        set
        {
            this._Plz = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Postfach
    {
        get
        {
            return this._Postfach;
        }
        set
        {
            this._Postfach = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Straße
    {
        get
        {
            return this._Straße;
        }
        set
        {
            this._Straße = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Zustellzusatz
    {
        get
        {
            return this._Zustellzusatz;
        }
        set
        {
            this._Zustellzusatz = value;
        }
    }

    private static readonly Regex StrHnrRegex = new Regex(@"^(.*?)(\s[0-9][0-9/\-⅛¼⅓⅜½⅝⅔¾⅞]*[^0-9]*)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

    private bool TrySettingHnr = true;
    public string Strasse
    {
        get
        {
            if (this.TrySettingHnr)
            {
                if (this.HausNr == null && this.Straße != null)
                {
                    if (StrHnrRegex.IsMatch(this.Straße))
                    {
                        this.Strasse = Straße;
                    }
                }
            }
            return (this.Straße + " " + this.HausNr).Trim();
        }
        set
        {
            if (value != this.Straße || this.TrySettingHnr)
            {
                this.TrySettingHnr = false;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    var match = StrHnrRegex.Match(value);
                    if (match.Success && (match.Groups.Count == 2 || match.Groups[2].Success || match.Groups[2].Value.Trim().Length <= 16))
                    {
                        this.Straße = match.Groups[1].Value;
                        if (match.Groups.Count > 2 && match.Groups[2].Success && match.Groups[2].Value.Trim().Length <= 16)
                            this.HausNr = match.Groups[2].Value.Trim();
                        else
                            if (!string.IsNullOrWhiteSpace(this.HausNr))
                            {
                                var hnrpos = value.ToLower().IndexOf(this.HausNr.Trim().ToLower());
                                if (hnrpos >= 0)
                                {
                                    var len = value.Length - hnrpos;
                                    if (len <= 16)
                                        this.HausNr = value[hnrpos..];
                                    else
                                        this.HausNr = value.Substring(hnrpos, 16);
                                    this.Straße = value[..hnrpos];
                                }
                            }

                        this.Straße = this.Straße.Trim();
                        if (this.Straße.Length > 200)
                            this.Straße = this.Straße.Substring(0, 200).Trim();

                        return;
                    }
                }
                this.Straße = null;
                this.HausNr = null;
            }
        }
    }

    public AdressenType()
    {
    }

    public override string ToString()
    {
        return this.ToString(", ");
    }

    public string ToString(string Delimiter)
    {
        if (string.IsNullOrEmpty(this.Strasse) && string.IsNullOrEmpty(this.Plz) && string.IsNullOrEmpty(this.Ort))
            return null;
        string[] strarray = [
            this.Strasse,
            string.IsNullOrEmpty(this.Strasse) ? "" : Delimiter,
            this.Plz,
            string.IsNullOrEmpty(this.Plz) ? "" : " ",
            this.Ort];

        return string.Concat(strarray).Trim();
    }

    public static bool operator ==(AdressenType Address1, AdressenType Address2)
    {
        if (ReferenceEquals(Address1, Address2))
            return true;
        if (Address1 is null || Address2 is null)
            return false;

        return Address1.Ort == Address2.Ort
            && Address1.Plz == Address2.Plz
            && Address1.Postfach == Address2.Postfach
            && Address1.Strasse == Address2.Strasse
            && Address1.Zustellzusatz == Address2.Zustellzusatz;
    }

    public static bool operator !=(AdressenType Address1, AdressenType Address2)
    {
        return !(Address1 == Address2);
    }

    /// <summary>
    /// macht die ganzen Warnungen weg
    /// </summary>
    public override bool Equals(object o)
    {
        return base.Equals(o);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

}
