/*
 * Builds XML payloads for a song request and for a session, plus the helpers the session one
 * needs. GetSessionXml reads the machine's MAC address through WMI, encrypts it and the user
 * domain name with Encrypt, and combines them with counter values fetched from RegistryHelper.
 * Encrypt and Decrypt share one fixed key and use TripleDES in ECB mode with PKCS7 padding, so
 * text round-trips only when both calls pass the same useHashing flag.
 */
using System;
using System.Management;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace CynoTia
{
    /// <summary>
    /// Holds only static members and no state, so each call builds its own documents, WMI objects
    /// and cipher objects afresh.
    /// </summary>
    class XMLUtils
    {
        /// <summary>
        /// Wraps each argument in its own element under a SongData root and parses the result. Each
        /// value passes through SecurityElement.Escape, so characters such as &lt; or &amp; become
        /// entities instead of breaking the markup.
        /// </summary>
        public static System.Xml.XmlDocument GetLyricsRequestXml(string SongName, string SongArtist, string SongAlbum , string SongNumber , string SongYear, string verifier,string TrackCount , string DiscNumber  ,string DiscCount ,string LyricsOrChords , string genre , string Rating , string PlayCount )
        {
            // genre and PlayCount default to empty text so their elements come out empty; Rating
            // has no such default, so a null Rating throws at its ToString call.
            if (genre == null)
            {
                genre = string.Empty;
            }
            if (PlayCount == null)
            {
                PlayCount = string.Empty;
            }
            System.Xml.XmlDocument oRetValue = new System.Xml.XmlDocument();
            // A space before the closing bracket, as in "</SongAlbum >", is legal whitespace
            // inside an XML tag, so LoadXml still pairs each start tag with its end tag.
            oRetValue.LoadXml("<SongData><SongName>" + SecurityElement.Escape(SongName) + "</SongName>" +
                                                        "<SongArtist >" + SecurityElement.Escape(SongArtist) + "</SongArtist>" +
                                                        "<SongAlbum>" + SecurityElement.Escape(SongAlbum) + "</SongAlbum >" +
                                                        "<SongNumber>" + SecurityElement.Escape(SongNumber) + "</SongNumber>" + 
                                                        "<SongYear>" + SecurityElement.Escape(SongYear) + "</SongYear >" + 
                                                        "<verifier>" + SecurityElement.Escape(verifier) + "</verifier >"+
                                                        "<TrackCount>" + SecurityElement.Escape(TrackCount) + "</TrackCount >" + 
                                                        "<DiscNumber>" + SecurityElement.Escape(DiscNumber) + "</DiscNumber >" + 
                                                        "<DiscCount>" + SecurityElement.Escape(DiscCount) + "</DiscCount >" +
                                                        "<LyricsOrChords>" + SecurityElement.Escape(LyricsOrChords) + "</LyricsOrChords >" + 
                                                        "<Genre>" + SecurityElement.Escape(genre) + "</Genre>" + 
                                                        "<Rating>" + SecurityElement.Escape(Rating.ToString()) + "</Rating>" + 
                                                        "<PlayCount>" + SecurityElement.Escape(PlayCount) + "</PlayCount>" + 
                                                   "</SongData>");
            return oRetValue;
        }

        /// <summary>
        /// Returns a Session document whose two key elements carry Base64 ciphertext and whose
        /// remaining elements carry counter values read through RegistryHelper.
        /// </summary>
        public static System.Xml.XmlDocument GetSessionXml()
        {
            // Both values use the unhashed key. Base64 output contains only letters, digits, +, /
            // and =, so it needs no escaping before going into the markup. If GetMACAddress
            // returns an empty string, Encrypt still yields one padding block, a 12-character
            // Base64 string.
            string usrDomain = Encrypt(System.Environment.UserDomainName, false);
            string vMAC = Encrypt(XMLUtils.GetMACAddress(), false);
            System.Xml.XmlDocument oRetValue = new System.Xml.XmlDocument();
            // The RegistryHelper values are concatenated without escaping, so LoadXml succeeds
            // only if none of them contains markup characters.
            oRetValue.LoadXml("<Session>" +
                                "<UserKey>" + usrDomain + "</UserKey>"+
                                "<UserSecKey >" + vMAC + "</UserSecKey>" +
                                "<UFL >" + RegistryHelper.GetKeyByType(RegistryHelper.eCounterType.FoundLyricsCounter) + "</UFL>" +
                                "<UNFL>" + RegistryHelper.GetKeyByType(RegistryHelper.eCounterType.NotFoundLyricsCounter) + "</UNFL>" +
                                "<UFC >" + RegistryHelper.GetKeyByType(RegistryHelper.eCounterType.FoundChordsCounter) + "</UFC>" +
                                "<UNFC >" + RegistryHelper.GetKeyByType(RegistryHelper.eCounterType.NotFoundChordsCounter) + "</UNFC>" +
                                "<ILBU >" + RegistryHelper.GetKeyByType(RegistryHelper.eCounterType.InsertedLyricsByUser) + "</ILBU>" +
                                "<ICBU >" + RegistryHelper.GetKeyByType(RegistryHelper.eCounterType.InsertedChordsByUser) + "</ICBU>" +
                                "<DFU >" + RegistryHelper.GetKeyByType(RegistryHelper.eCounterType.DateFirstUsed) + "</DFU>" +
                              "</Session>");
            return oRetValue;
        }


        /// <summary>
        /// Asks WMI for every network adapter configuration and returns the MacAddress of the last
        /// one enumerated that has one. It returns "0" when no adapter has one, or an empty string
        /// if the query throws.
        /// </summary>
        public static string GetMACAddress()
        {
            ManagementObjectSearcher objMOS = null;
            ManagementObjectCollection objMOC = null;

            try
            {
                objMOS = new ManagementObjectSearcher
                     ("SELECT * FROM Win32_NetworkAdapterConfiguration");
                objMOC = objMOS.Get();
                string MACAddress = "0";
                // Later adapters overwrite earlier matches, so the result depends on WMI
                // enumeration order rather than on the first adapter found.
                foreach (ManagementObject objMO in objMOC)
                {
                    if (objMO["MacAddress"] != null)
                    {
                        MACAddress = objMO["MacAddress"].ToString();
                    }
                    // Each enumerated object is disposed as soon as it is read. The collection and
                    // searcher are disposed in the finally block on both the success and the
                    // failure path.
                    objMO.Dispose();
                }
                return MACAddress;

            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                if (objMOC != null) objMOC.Dispose();
                if (objMOS != null) objMOS.Dispose();
            }
        }   

  
        /// <summary>
        /// Encrypts the UTF-8 bytes of toEncrypt with TripleDES and returns Base64; a null
        /// toEncrypt throws in GetBytes. With useHashing the key is the 16-byte MD5 of the key
        /// text. Without it the raw UTF-8 key bytes are used, which TripleDES accepts only at 16 or
        /// 24 bytes.
        /// </summary>
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            string key = "PLACEHOLDER_KEY_24_BYTES";
            //If hashing use get hashcode regards to your key
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                //Always release the resources and flush data
                // of the Cryptographic service provide. Best Practice

                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            //set the secret key for the tripleDES algorithm
            tdes.Key = keyArray;
            //mode of operation. there are other 4 modes. 
            //We choose ECB(Electronic code Book)

            tdes.Mode = CipherMode.ECB;
            //padding mode(if any extra byte added)
            tdes.Padding = PaddingMode.PKCS7;

            // PKCS7 pads to the next multiple of 8 bytes and adds a full block when the input
            // already fits. A 17-byte MAC string becomes 24 bytes and 32 Base64 characters, and a
            // 16-byte input also becomes 24 bytes.
            ICryptoTransform cTransform = tdes.CreateEncryptor();
            //transform the specified region of bytes array to resultArray
            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0,
              toEncryptArray.Length);
            //Release resources held by TripleDes Encryptor
            tdes.Clear();
            //Return the encrypted data into unreadable string format
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Reverses Encrypt: it decodes the Base64, derives the key the same way and decrypts with
        /// the same mode and padding. Malformed Base64 throws FormatException. Ciphertext made with
        /// the other useHashing setting or another key normally fails the padding check and throws
        /// CryptographicException.
        /// </summary>
        public static string Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            //get the byte code of the string

            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key = "PLACEHOLDER_KEY_24_BYTES";
            if (useHashing)
            {
                //if hashing was used get the hash code with regards to your key
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                //release any resource held by the MD5CryptoServiceProvider

                hashmd5.Clear();
            }
            else
            {
                //if hashing was not implemented get the byte code of the key
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            }

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            //set the secret key for the tripleDES algorithm
            tdes.Key = keyArray;
            //mode of operation. there are other 4 modes.
            //We choose ECB(Electronic code Book)

            tdes.Mode = CipherMode.ECB;
            //padding mode(if any extra byte added)

            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            // The padding bytes are stripped here, so resultArray holds exactly the original UTF-8
            // bytes.
            byte[] resultArray = cTransform.TransformFinalBlock(
                                 toEncryptArray, 0, toEncryptArray.Length);
            //Release resources held by TripleDes Encryptor                
            tdes.Clear();
            //return the Clear decrypted TEXT
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }


}
//*****************************End Of Xml Utils*********************************
