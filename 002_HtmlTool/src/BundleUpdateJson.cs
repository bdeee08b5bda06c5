/*
 * Holds a set of values (id, several version strings, mainfest, an updated flag and five
 * string-to-string dictionaries) in private fields behind plain get/set properties. It has no
 * logic and does no validation, so any caller or deserializer can assign any value.
 */
using System.Collections.Generic;

public class BundleUpdateJson
{
    /// <summary>
    /// Until assigned, each string field is null, m_updated is false and each dictionary is null.
    /// </summary>
    private string m_id;
    private string m_version;
    /// <summary>
    /// The common version and the two per-platform versions are stored separately and never kept in
    /// step with each other.
    /// </summary>
    private string m_version_ios;
    private string m_version_android;
    private string m_mainfest;
    /// <summary>
    /// Stays false until a caller sets it; no code here ever changes it on its own.
    /// </summary>
    private bool m_updated;
    /// <summary>
    /// Like the other four dictionaries, this one is never created here, so readers must handle
    /// null before looking up or enumerating entries.
    /// </summary>
    private Dictionary<string, string> m_scripts;
    private Dictionary<string, string> m_scripts_ios;
    private Dictionary<string, string> m_scripts_android;
    private Dictionary<string, string> m_androidres;
    private Dictionary<string, string> m_iosres;

    public string id
    {
        get
        {
            return this.m_id;
        }
        set
        {
            this.m_id = value;
        }
    }

    public string version
    {
        get
        {
            return this.m_version;
        }
        set
        {
            this.m_version = value;
        }
    }

    public string version_ios
    {
        get
        {
            return this.m_version_ios;
        }
        set
        {
            this.m_version_ios = value;
        }
    }
    public string version_android
    {
        get
        {
            return this.m_version_android;
        }
        set
        {
            this.m_version_android = value;
        }
    }
    public string mainfest
    {
        get
        {
            return this.m_mainfest;
        }
        set
        {
            this.m_mainfest = value;
        }
    }

    public bool updated
    {
        get
        {
            return this.m_updated;
        }
        set
        {
            this.m_updated = value;
        }
    }

    public Dictionary<string, string> scripts
    {
        get
        {
            return this.m_scripts;
        }
        // The setter stores the caller's dictionary reference as given, so later changes the
        // caller makes to that dictionary show through this property.
        set
        {
            this.m_scripts = value;
        }
    }

    public Dictionary<string, string> scripts_ios
    {
        get
        {
            return this.m_scripts_ios;
        }
        set
        {
            this.m_scripts_ios = value;
        }
    }

    public Dictionary<string, string> scripts_android
    {
        get
        {
            return this.m_scripts_android;
        }
        set
        {
            this.m_scripts_android = value;
        }
    }
    public Dictionary<string, string> androidres
    {
        get
        {
            return this.m_androidres;
        }
        set
        {
            this.m_androidres = value;
        }
    }
    public Dictionary<string, string> iosres
    {
        get
        {
            return this.m_iosres;
        }
        set
        {
            this.m_iosres = value;
        }
    }
}
