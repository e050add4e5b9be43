/*
 * Stores a DataSet as DES-encrypted XML in a cache file and reads it back. Both directions use the
 * ASCII bytes of eKey as key and IV, so eKey must be exactly 8 ASCII characters and the same for
 * writing and reading. The writer includes the schema so the reader can rebuild tables and column
 * types with XmlReadMode.ReadSchema.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Data;

namespace SoldeVik.GPOAdmin.Common
{
    public class dEncryptDecrypt
    {
        public dEncryptDecrypt()
        { }

        #region public void EncryptDsToXML(string cacheFile,DataSet ds,string eKey)
        public void EncryptDsToXML(string cacheFile, DataSet ds, string eKey)
        {
            // FileMode.Create truncates an existing cache file before writing starts, so a failure
            // part way leaves it incomplete. The error is logged and rethrown.
            FileStream fsWrite = new FileStream(cacheFile, FileMode.Create, FileAccess.Write);
            try
            {
                //copy the xml data into the new encrypted file
                DESCryptoServiceProvider desEncrypt = new DESCryptoServiceProvider();
                desEncrypt.Key = ASCIIEncoding.ASCII.GetBytes(eKey);
                desEncrypt.IV = ASCIIEncoding.ASCII.GetBytes(eKey);

                CryptoStream cStream = new CryptoStream(fsWrite, desEncrypt.CreateEncryptor(), CryptoStreamMode.Write);

                // Closing the writer closes the CryptoStream, which writes the final padded block;
                // without that the file would end short.
                using (StreamWriter sw = new StreamWriter(cStream))
                {
                    ds.WriteXml(sw, XmlWriteMode.WriteSchema);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                SoldeVik.Logger.LogError.Publish(ex);
                throw;
            }
            finally
            {
                if (fsWrite != null) fsWrite.Close();
            }

        }
        #endregion public void EncryptDsToXML(string cacheFile,DataSet ds,string eKey)

        #region public DataSet DecryptXMLToDs(string cacheFile,string eKey)
        public DataSet DecryptXMLToDs(string cacheFile, string eKey)
        {
            // A missing file returns null. So does any failure while decrypting or parsing, such
            // as a wrong key.
            if (File.Exists(cacheFile))
            {
                FileStream fsRead = new FileStream(cacheFile, FileMode.Open, FileAccess.Read);
                try
                {
                    DESCryptoServiceProvider desDecrypt = new DESCryptoServiceProvider();
                    desDecrypt.Key = ASCIIEncoding.ASCII.GetBytes(eKey);
                    desDecrypt.IV = ASCIIEncoding.ASCII.GetBytes(eKey);

                    CryptoStream cStreamd = new CryptoStream(fsRead, desDecrypt.CreateDecryptor(), CryptoStreamMode.Read);
                    DataSet ds = null;
                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // With DTDs prohibited, decrypted XML that contains one throws while loading
                    // and the method returns null.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (StreamReader sr = new StreamReader(cStreamd))
                    {
                        using (XmlReader xmlReader = XmlReader.Create(sr, readerSettings))
                        {
                            ds = new DataSet();
                            ds.ReadXml(xmlReader, XmlReadMode.ReadSchema);
                        }

                        sr.Close();
                    }
                    return ds;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (fsRead != null)
                        fsRead.Close();
                }
            }
            else
            {
                return null;
            }
            return null;
        }
        #endregion public DataSet DecryptXMLToDs(string cacheFile,string eKey)
    }
}
