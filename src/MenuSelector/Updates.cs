/*
 * Looks up the "Menu" entry in a remote version list, and when it is newer than the current
 * version, downloads its XML and saves it locally only after its signature checks out.
 * IsUpdateAvailable must run first, since it sets the link that DownloadUpdate reads. Failures are
 * swallowed and reported as false or an empty string.
 */
namespace Renreza.MenuSelector
{
    using System;
    using Renreza.Cryptography;
    using System.IO;
    using System.Net;
    using System.Xml;

    public class Updates
    {
        private VersionItem currentVersion;
        private string filename;
        private Uri newVersionFileURI;
        private bool updateDownloadSuccessful;

        public LinkInfo linkInfo;

        #region Constructor
        public Updates(VersionItem versionInfo, string filename, LinkInfo linkInfo)
        {
            this.currentVersion = versionInfo;
            this.filename = filename;
            this.linkInfo = linkInfo;
        }
        #endregion

        #region Properties
        public bool UpdateDownloadSuccessful
        {
            get { return this.updateDownloadSuccessful; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Any exception, whether from the network, parsing or a missing entry, gives false; e.g.
        /// current 3 and remote 4 gives true, equal versions give false.
        /// </summary>
        public bool IsUpdateAvailable()
        {
            try
            {
                Uri versioningUri = this.linkInfo.GetLink(LinkTypes.VersionLink);
                VersionRepository repository;
                using (Stream versionStream = GetStreamFrom(versioningUri))
                {
                    repository = new VersionRepository(versionStream);
                }
                VersionItem updatedItem = repository.GetVersionItem("Menu");
                // The link is stored before the comparison, so it is set even when no newer
                // version exists.
                this.newVersionFileURI = new Uri(updatedItem.Link);

                if (updatedItem.Version > this.currentVersion.Version)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        public bool DownloadUpdate()
        {
            this.updateDownloadSuccessful = false;

            try
            {
                // Any exception here, including a missing-signature error from Verify, leaves the
                // result false.
                XmlDocument doc = GetDocument(this.newVersionFileURI);

                if (!SignXml.Verify(doc))
                {
                    this.updateDownloadSuccessful = false;
                    return this.updateDownloadSuccessful;
                }

                // The file is written only after Verify returns true.
                doc.Save(this.filename);
                this.updateDownloadSuccessful = true;
            }
            catch (Exception)
            {
            }

            return this.updateDownloadSuccessful;
        }

        public string GetInformationData()
        {
            try
            {
                // Only WebException is caught; other errors reach the caller.
                using (StreamReader informationReader = new StreamReader(GetStreamFrom(this.linkInfo.GetLink(LinkTypes.InformationLink))))
                {
                    return informationReader.ReadToEnd();
                }
            }
            catch (WebException)
            {
            }

            return string.Empty;
        }
        #endregion

        #region Private methods
        private XmlDocument GetDocument(Uri uri)
        {
            XmlDocument doc = new XmlDocument();
            // A null XmlResolver stops the document from resolving external resources while
            // loading.
            doc.XmlResolver = null;

            try
            {
                doc.PreserveWhitespace = true;
                using (StreamReader reader = new StreamReader(GetStreamFrom(uri)))
                {
                    string contents = reader.ReadToEnd();
                    doc.LoadXml(contents);
                }
            }
            catch (WebException)
            {
            }

            return doc;
        }

        #endregion

        #region Static methods
        /// <summary>
        /// The caller owns the returned stream and must dispose it, as the using blocks here do.
        /// </summary>
        public static Stream GetStreamFrom(Uri uri)
        {
            WebClient client = new WebClient();

            return client.OpenRead(uri);
        }
        #endregion
    }
}
