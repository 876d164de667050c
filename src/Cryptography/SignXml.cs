namespace Renreza.Cryptography
{
    using System;
    using System.Xml;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;

    using Renreza.Common;

    /// <summary>
    /// Signs and verifies XML documents with a single enveloped RSA signature appended as the last
    /// child of the root element.
    /// </summary>
    public class SignXml
    {
        private static RSACryptoServiceProvider rsa;

        #region Public methods
        /// <summary>
        /// Reads the key XML from privateKeyFile, then signs fileName and writes the result back
        /// over the same file. Whitespace is preserved on load so that the signed content matches
        /// what Verify later reads.
        /// </summary>
        public static void Sign(string fileName, string privateKeyFile)
        {
            string privateKeyXmlString;
            StreamReader rdr = new StreamReader(privateKeyFile);
            privateKeyXmlString = rdr.ReadToEnd();

            // Create a new XML document.
            XmlDocument doc = new XmlDocument();

            // Format the document to ignore white spaces.
            doc.PreserveWhitespace = true;

            // Load the passed XML file using it's name.
            doc.Load(fileName);

            // Sign the XML document.
            Sign(doc, privateKeyXmlString, fileName);
        }

        /// <summary>
        /// Any existing Signature elements are removed first, so the saved document holds exactly
        /// one. VerifyXmlSignature rejects zero or several.
        /// </summary>
        public static void Sign(XmlDocument doc, string privateKeyXmlString, string outputFile)
        {
            // Remove any existing signatures.
            XmlNodeList nodeList = doc.GetElementsByTagName("Signature");

            // The node list is live, so it is walked from the end; removing from the front would
            // shift the remaining entries and skip some. Each match must be a direct child of the
            // root, where AddPrivateKeyDigitalSignature places it.
            for (int i = nodeList.Count - 1; i >= 0; i--)
            {
                doc.DocumentElement.RemoveChild(nodeList[i]);
            }

            // Generate a signing key.
            RSA key = GetRSAProvider(privateKeyXmlString);

            // Add a signature.
            AddPrivateKeyDigitalSignature(doc, key);

            // Save the document.
            doc.Save(outputFile);
        }

        /// <summary>
        /// Whitespace must be preserved here as it was when signing, or the computed digest will
        /// not match.
        /// </summary>
        public static bool Verify(string filename)
        {
            // Create a new DOM
            XmlDocument doc = new XmlDocument();

            // Let the document know to ignore white spaces
            doc.PreserveWhitespace = true;

            // Load the passed XML file
            doc.Load(filename);

            return Verify(doc);
        }

        /// <summary>
        /// Checks against the public key held in this method. A missing or duplicated Signature
        /// element throws InvalidInputFileException instead of returning false.
        /// </summary>
        public static bool Verify(XmlDocument doc)
        {
            string publicKeyXmlString = "<RSAKeyValue><Modulus>h42++UUB0xoGbCc2dlDxyBpiiSBsWuAj0huUHJZiOagMe3ClRHrGOijg9wtq3JsRj3BQWPm80b+L99jSoYxhwIwpG44ZfPtkmHXLuMKSDrzo1EhirGqClwqxufPY6wzcKYRdSlpsYN/W4PQmeD0nE27DRRw/1tELX9H+IH6KU20=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            RSA publicKey = GetRSAProvider(publicKeyXmlString);
            return VerifyXmlSignature("Uploaded File", doc, publicKey);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Replaces the shared static provider on every call, binding it to a named key container.
        /// The key loaded afterwards by FromXmlString is what gets used.
        /// </summary>
        private static void AssignParameter()
        {
            const int PROV_RSA_FULL = 1;

            CspParameters cspParams;
            cspParams = new CspParameters(PROV_RSA_FULL);
            cspParams.KeyContainerName = "RenrezaMenuSelector";
            cspParams.Flags = CspProviderFlags.UseNonExportableKey;
            cspParams.ProviderName = "Microsoft Strong Cryptographic Provider";

            rsa = new RSACryptoServiceProvider(cspParams);
        }

        /// <summary>
        /// The reference covers the whole document.
        /// </summary>
        private static void AddPrivateKeyDigitalSignature(XmlDocument doc, RSA key)
        {
            if (doc == null)
            {
                throw new ArgumentException("Doc");
            }

            if (key == null)
            {
                throw new ArgumentException("Key");
            }

            // Create a SignedXml object.
            SignedXml signedXml = new SignedXml(doc);

            // Add the key to the SignedXml document.
            signedXml.SigningKey = key;

            // Create a reference to be signed.
            Reference reference = new Reference();
            reference.Uri = "";

            // Add an enveloped transformation to the reference.
            XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
            // The enveloped transform leaves the Signature element out of the digest. This is why
            // the element can be appended after ComputeSignature without invalidating it.
            reference.AddTransform(env);

            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);

            // Compute the signature.
            signedXml.ComputeSignature();

            // Get the XML representation of the signature and save
            // it to an XmlElement object.
            XmlElement xmlDigitalSignature = signedXml.GetXml();

            // Append the element to the XML document.
            doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
        }

        /// <summary>
        /// filename is used only in exception messages.
        /// </summary>
        private static bool VerifyXmlSignature(string filename, XmlDocument doc, RSA key)
        {
            if (doc == null)
            {
                throw new ArgumentException("Doc");
            }
            if (key == null)
            {
                throw new ArgumentException("Key");
            }

            // Create a new SignedXml object and pass it
            // the XML document class.
            SignedXml signedXml = new SignedXml(doc);

            // Find the "Signature" node and create a new
            // XmlNodeList object.
            XmlNodeList nodeList = doc.GetElementsByTagName("Signature");

            // An unsigned document counts as invalid input, not as a failed check.
            if (nodeList.Count <= 0)
            {
                throw new InvalidInputFileException(string.Format("Signature verification failed on file {0}. File does not have any signature information.", filename));
            }

            if (nodeList.Count >= 2)
            {
                throw new InvalidInputFileException(string.Format("Signature verification failed on file {0}. File has multiple signature elements", filename));
            }

            // Load the signature node.
            signedXml.LoadXml((XmlElement)nodeList[0]);

            // Check the signature and return the result.
            return signedXml.CheckSignature(key);
        }

        /// <summary>
        /// ToXmlString(true) includes the private parameters. Both files are written relative to
        /// the current working directory.
        /// </summary>
        private static void AssignNewKey()
        {
            AssignParameter();

            StreamWriter writer = new StreamWriter("privatekey.xml");
            writer.Write(rsa.ToXmlString(true));
            writer.Close();

            writer = new StreamWriter("publickey.xml");
            writer.Write(rsa.ToXmlString(false));
            writer.Close();
        }

        /// <summary>
        /// Key XML with only modulus and exponent gives a key that can verify but not sign.
        /// </summary>
        private static RSA GetRSAProvider(string keyXml)
        {
            AssignParameter();
            rsa.FromXmlString(keyXml);

            return rsa;
        }
        #endregion
    }
}
