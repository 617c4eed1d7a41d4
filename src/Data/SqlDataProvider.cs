/*
 * Implements the data contract with SQL Server stored procedures called through SqlHelper. The
 * constructor reads the DotNetNuke data provider configuration once, taking the connection string,
 * object qualifier and database owner. NamePrefix joins the owner, the qualifier and the module
 * prefix, and every call appends a procedure name to it. Reader rows are mapped through GetModel,
 * and writes pass model values by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DotNetNuke; 
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Framework.Providers;
using DotNetNuke.Common.Utilities;


namespace Sysato.Modules.CopySafePDF.Data
{
	public class SqlDataProvider : DataProvider 
	{
        #region Private Members
        const string ProviderType = "data";
        /// <summary>
        /// Module-specific part of every stored procedure name, placed after the owner and the
        /// qualifier.
        /// </summary>
        const string ModuleQualifier = "CopySafePdf_";
        private string _connectionString;
        private string _providerPath;
        private string _objectQualifier;
        private string _databaseOwner;
        /// <summary>
        /// This field initializer runs before the constructor body, which depends on it being
        /// loaded.
        /// </summary>
        private ProviderConfiguration _providerConfiguration = ProviderConfiguration.GetProviderConfiguration(ProviderType);
        #endregion
        #region Constructors
        public SqlDataProvider()
        {
            Provider objProvider = ((Provider)(_providerConfiguration.Providers[_providerConfiguration.DefaultProvider]));

            // DotNetNuke's configured connection string is preferred. The provider's
            // connectionString attribute is used only when that one is null or empty.
            _connectionString = Config.GetConnectionString();
            if (string.IsNullOrEmpty(_connectionString))
            {
                _connectionString = objProvider.Attributes["connectionString"];
            }

            _providerPath = objProvider.Attributes["providerPath"];
            _objectQualifier = objProvider.Attributes["objectQualifier"];
            // Suffixes are normalized so the names concatenate cleanly: owner "dbo" and qualifier
            // "dnn" become "dbo." and "dnn_", giving procedure names such as
            // dbo.dnn_CopySafePdf_GetFiles. Empty values stay empty, which gives just
            // CopySafePdf_GetFiles.
            if (!string.IsNullOrEmpty(_objectQualifier) && !_objectQualifier.EndsWith("_", StringComparison.Ordinal))
            {
                _objectQualifier += "_";
            }

            _databaseOwner = objProvider.Attributes["databaseOwner"];
            if (!string.IsNullOrEmpty(_databaseOwner) && !_databaseOwner.EndsWith(".", StringComparison.Ordinal))
            {
                _databaseOwner += ".";
            }
        }
        #endregion

        #region Properties

        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
        }

        public string ProviderPath
        {
            get
            {
                return _providerPath;
            }
        }

        public string ObjectQualifier
        {
            get { return _objectQualifier; }
        }

        public string DatabaseOwner
        {
            get { return _databaseOwner; }
        }

        private string NamePrefix
        {
            get { return DatabaseOwner + ObjectQualifier + ModuleQualifier; }
        }

        #endregion

        private static object GetNull(object field)
        {
            return Null.GetNull(field, DBNull.Value);
        }

        /// <summary>
        /// The direct casts need non-null columns of matching types, and a DBNull in any of them
        /// throws InvalidCastException. Size is read with as, so a DBNull there becomes null.
        /// </summary>
        private FileModel GetModel(IDataRecord row)
        {
            FileModel model = new FileModel();
            model.Id = (int)row["Id"];
            model.CustomWidth = (int) row["CustomWidth"];
            model.CustomHeight = (int) row["CustomHeight"];
            model.BackgroundColor = (string) row["BackgroundColor"];
            model.PrintsAllowed = (int) row["PrintsAllowed"];
            model.PrintAnywhere = (bool) row["PrintAnywhere"];
            model.AllowCapture = (bool) row["AllowCapture"];
            model.AllowRemote = (bool) row["AllowRemote"];
            model.FileName = (string) row["FileName"];
            model.Size = row["Size"] as string;
            model.CreateDate = (DateTime) row["CreateDate"];
            return model;
        }




        public override List<FileModel> GetItems()
        {
            
            List<FileModel> list = new List<FileModel>();
            // SqlHelper is given the procedure name with no parameters. The using block disposes
            // the reader even if mapping a row throws.
            using (SqlDataReader reader = SqlHelper.ExecuteReader(ConnectionString, NamePrefix + "GetFiles"))
            {
                while (reader.Read())
                {
                    list.Add(GetModel(reader));
                }
                reader.Close();
            }
            return list;
        }




        public override FileModel GetItem(string fileName)
        {
            FileModel model = null;
            using (SqlDataReader reader = SqlHelper.ExecuteReader(
                ConnectionString, NamePrefix + "GetFile", fileName))
            {
                // Only the first row is read. With no match the method returns null, which callers
                // must check.
                if (reader.Read())
                {
                    model = GetModel(reader);
                }
                reader.Close();
            }
            return model;
        }







        public override void DeleteItem(string fileName)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, NamePrefix + "DeleteFile", fileName);
        }





        public override void AddOrUpdate(FileModel model)
        {
            // Values bind to the procedure's parameters by position, so this order must match the
            // AddOrUpdate procedure's parameter list. Id is not sent.
            SqlHelper.ExecuteNonQuery(
                ConnectionString, NamePrefix + "AddOrUpdate",
                model.FileName,
                model.Size,
                model.CreateDate,
                model.CustomWidth,
                model.CustomHeight,
                model.BackgroundColor,
                model.PrintsAllowed,
                model.PrintAnywhere,
                model.AllowCapture,
                model.AllowRemote);
        }
    }
}
