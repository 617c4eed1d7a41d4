// Stand-in for the DotNetNuke platform: cache, configuration, nulls, data providers and security levels.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Runtime.Caching;
using System.Xml;

namespace DotNetNuke.Common.Utilities
{
    public static class DataCache
    {
        public static void SetCache(string cacheKey, object objObject)
        {
            MemoryCache.Default.Set(cacheKey, objObject, ObjectCache.InfiniteAbsoluteExpiration);
        }
    }

    public static class Config
    {
        public static string GetConnectionString()
        {
            var setting = ConfigurationManager.ConnectionStrings["SiteSqlServer"];
            return setting == null ? null : setting.ConnectionString;
        }
    }

    public static class Null
    {
        /// <summary>objDBNull where the field is null or its type's null value, else the field.</summary>
        public static object GetNull(object objField, object objDBNull)
        {
            if (objField == null || objField.Equals(-1) || objField.Equals(DateTime.MinValue) || objField.Equals(string.Empty))
                return objDBNull;
            return objField;
        }
    }
}

namespace DotNetNuke.Framework.Providers
{
    public class Provider
    {
        public Provider(XmlAttributeCollection attributes)
        {
            Attributes = new NameValueCollection();
            foreach (XmlAttribute attribute in attributes)
                Attributes.Add(attribute.Name, attribute.Value);
            Name = Attributes["name"];
        }

        public string Name { get; private set; }
        public NameValueCollection Attributes { get; private set; }
    }

    public class ProviderConfiguration
    {
        public ProviderConfiguration()
        {
            Providers = new Hashtable();
        }

        public string DefaultProvider { get; private set; }
        public Hashtable Providers { get; private set; }

        /// <summary>The section dotnetnuke/{strProvider} of the site's configuration.</summary>
        public static ProviderConfiguration GetProviderConfiguration(string strProvider)
        {
            return (ProviderConfiguration)ConfigurationManager.GetSection("dotnetnuke/" + strProvider);
        }

        internal void LoadValuesFromConfigurationXml(XmlNode node)
        {
            DefaultProvider = node.Attributes["defaultProvider"].Value;
            foreach (XmlNode add in node.SelectNodes("providers/add"))
            {
                var provider = new Provider(add.Attributes);
                Providers[provider.Name] = provider;
            }
        }
    }

    public class ProviderConfigurationHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            var configuration = new ProviderConfiguration();
            configuration.LoadValuesFromConfigurationXml(section);
            return configuration;
        }
    }
}

namespace DotNetNuke.Security
{
    /// <summary>
    /// Declares only Edit, unlike DNN, whose SecurityAccessLevel also has levels such as View,
    /// Admin and Host.
    /// </summary>
    public enum SecurityAccessLevel
    {
        Edit = 1
    }
}

namespace DotNetNuke.Entities.Portals
{
    /// <summary>
    /// Empty in this stub, unlike DNN, where PortalSettings carries the current portal's settings,
    /// such as its id and home directory.
    /// </summary>
    public class PortalSettings
    {
    }
}

namespace DotNetNuke.Entities.Users
{
    public class UserInfo
    {
    }
}

namespace DotNetNuke.UI.Utilities
{
    public class ClientAPI
    {
    }
}
