/*
 * Defines the data access contract for uploaded file records and supplies its single concrete
 * instance. Instance() builds the implementation by reflection on first use and reuses it
 * afterward. The edit control and the file management page go through it to list, look up, save
 * and delete records. GetConnection opens a raw SQL connection from the configured data provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Framework.Providers;
using DotNetNuke; 

namespace Sysato.Modules.CopySafePDF.Data
{
    public abstract class DataProvider
    {
        // singleton reference to the instantiated object 
        private static DataProvider provider = null;


        #region Common Methods

        /// <summary>
        /// Creates an available instance of provider.
        /// </summary>
        public static DataProvider Instance()
        {
            // Type.GetType throws if the type cannot be found, because throwOnError is true; the
            // lookup ignores case.
            if (provider == null)
            {
                var providerType = Type.GetType("Sysato.Modules.CopySafePDF.Data.SqlDataProvider,CopySafePDF", true, true);
                provider = (DataProvider)Activator.CreateInstance(providerType);
                // The instance is also placed in the DotNetNuke data cache under the type's full
                // name, but Instance() itself reads only the static field.
                DotNetNuke.Common.Utilities.DataCache.SetCache(providerType.FullName, provider);
            }

            return provider;
        }

        public static IDbConnection GetConnection()
        {
            ProviderConfiguration providerConfiguration = ProviderConfiguration.GetProviderConfiguration("data");
            Provider objProvider = ((Provider)(providerConfiguration.Providers[providerConfiguration.DefaultProvider]));

           string connectionString;
           // An appSettings entry named by connectionStringName is used when both that attribute
           // and the entry are non-empty. Otherwise the provider's own connectionString attribute
           // is used.
           if (!String.IsNullOrEmpty(objProvider.Attributes["connectionStringName"]) && !String.IsNullOrEmpty(ConfigurationManager.AppSettings[objProvider.Attributes["connectionStringName"]]))
           {
               connectionString = ConfigurationManager.AppSettings[objProvider.Attributes["connectionStringName"]];
           }
           else
           {
               connectionString = objProvider.Attributes["connectionString"];
           }

            IDbConnection connection = new SqlConnection();

            connection.ConnectionString = connectionString;
            // The connection is returned open, and the caller must close or dispose it.
            connection.Open();

            return connection;
        }
        #endregion

        #region Custom Methods

        public abstract List<FileModel> GetItems();
        public abstract FileModel GetItem(string fileName);
        public abstract void AddOrUpdate(FileModel model);
        public abstract void DeleteItem(string fileName);

        #endregion
    }
}
