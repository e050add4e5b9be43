/*
 * Wraps DataSet and DataTable XML loading and saving for file paths and strings, and logs
 * exceptions through LogError.Publish instead of throwing them. The file readers open a read-only
 * stream only when the file exists and close it in finally. On failure, the DataSet readers return
 * their set while the DataTable readers return null; the writers report the outcome as a string.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.Common
{
    public class XmlHelper
    {
        /// <summary>
        /// For a missing file the new DataSet comes back empty, so callers should check
        /// Tables.Count before indexing.
        /// </summary>
        public static DataSet ReadXml(string _xmlPath) 
        {
            FileStream objFileStream = null;
            DataSet dst = new DataSet();
            try
            {
                if (File.Exists(_xmlPath))
                {
                    objFileStream = new FileStream(_xmlPath, FileMode.Open, FileAccess.Read);
                    dst.ReadXml(objFileStream);
                }
            }
            catch (Exception ex)
            {

                SoldeVik.Logger.LogError.Publish("Exception in ReadXml method in XmlHelper file: " + ex.Message);
                
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                    objFileStream.Dispose();
                }
            }
            return dst;
        }
        /// <summary>
        /// DataTable.ReadXml needs a schema, either on dt or inside the XML; without one it throws
        /// and null is returned. For a missing file, dt comes back unchanged.
        /// </summary>
        public static DataTable ReadXml(string _xmlPath, DataTable dt)
        {
            FileStream objFileStream = null;
    
            try
            {
                if (File.Exists(_xmlPath))
                {
                    objFileStream = new FileStream(_xmlPath, FileMode.Open, FileAccess.Read);
                    dt.ReadXml(objFileStream);
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("Exception in ReadXml method with two parameter in XmlHelper file: " + ex.Message);
                return null;
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                    objFileStream.Dispose();
                }
            }
            return dt;
        }
        /// <summary>
        /// The second argument is never read and only tells this overload apart from the others.
        /// XML that yields no tables makes Tables[0] throw, so the result is logged and null.
        /// </summary>
        public static DataTable ReadXml(string _xmlPath, string empty)
        {
            DataSet ds = new DataSet();
            FileStream objFileStream = null;
            try
            {
                if (File.Exists(_xmlPath))
                {
                    objFileStream = new FileStream(_xmlPath, FileMode.Open, FileAccess.Read);
                    ds.ReadXml(objFileStream);

                    // The finally block still runs after this return, so the stream is closed
                    // before the caller gets the table.
                    return ds.Tables[0];
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("Exception in ReadXml method with two parameter string in XmlHelper file: " + ex.Message);
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                    objFileStream.Dispose();
                }
            }

            return null;
        }

        /// <summary>
        /// Rows are read into the caller's DataSet alongside anything it already holds, and the
        /// same instance is returned even after a logged failure.
        /// </summary>
        public static DataSet ReadXml(string _xmlPath, DataSet ds)
        {
            FileStream objFileStream = null;
            try
            {
                if (File.Exists(_xmlPath))
                {
                    objFileStream = new FileStream(_xmlPath, FileMode.Open, FileAccess.Read);
                    ds.ReadXml(objFileStream);
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("Exception in ReadXml method with two parameter string & dataset in XmlHelper file: " + ex.Message);
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                    objFileStream.Dispose();
                }
            }
            return ds;
        }
        public static DataSet ReadXmlToDs(string xml)
        {
            try
            {
                DataSet ds = new DataSet();
                // Setting XmlResolver to null stops the parser from resolving external entities or
                // DTD references found in the string.
                XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
                reader.XmlResolver = null;
                ds.ReadXml(reader);
                return ds;
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("Exception in ReadXmlToDs method in XmlHelper file: " + ex.Message);
                return null;
            }
        }
        public static string WriteXml(DataSet ds, string _xmlPath)
        {

            try
            {
                SoldeVik.Logger.LogError.Publish("Import step 19: Enter in Write xml");
                ds.WriteXml(_xmlPath);
                SoldeVik.Logger.LogError.Publish("Import step 19a: No exception in write xml file");
                // An empty string signals success, and any other value is the exception message.
                return "";
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("Import step 20:exception in writexml   : "+ex.Message);
                return ex.Message;
            }
        }

        public static string WriteXml(DataTable dt, string _xmlPath)
        {
            try
            {
                dt.WriteXml(_xmlPath);
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish("Exception in WriteXml method in XmlHelper file: " + ex.Message);
                return ex.Message;

            }
            // Success returns a fixed text rather than an empty string as the DataSet overload
            // does, so callers must check against this value.
            return "Saved Successfully";
        }
    }
}
