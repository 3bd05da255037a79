/*
 * Writes a snapshot of the application's forms as indented XML to a file or stream. Each public
 * call resets SnapshotSerializer, builds a root bucket named "OpenForms" or "MainForm", and has
 * SnapshotFormSerializer fill it. SerializeSnapshot then converts the bucket tree with
 * BucketToNode into an XmlElement under "Buckets", and XmlSerializer writes it inside a root
 * "Snapshot" element. Errors raised while building or writing are passed to Library.ShowError
 * instead of being rethrown.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

using Connectivity.Common;
using Autodesk.DataManagement.Client.Framework.Internal;
using Autodesk.DataManagement.Client.Framework.Forms;

namespace BulkUpload
{
    /// <summary>
    /// Generate XML for an entire scene
    /// </summary>
    public class SnapshotManager
    {
        #region Fields
        private string m_outputFile = string.Empty;
        #endregion

        #region Constructors
        public SnapshotManager()
        {
        }
        #endregion

        #region Properties

        public string OutputFile
        {
            get
            {
                return m_outputFile;
            }
            set
            {
                m_outputFile = value;
            }
        }

        #endregion

        #region Public

        public void TakeOpenFormsSnapshot(string filePath)
        {
            // File.Create replaces any existing file at the path. Failure to create the file is
            // thrown to the caller, because only the stream overload catches exceptions.
            using (System.IO.FileStream stream = System.IO.File.Create(filePath))
            {
                TakeOpenFormsSnapshot(stream);
            }
        }

        public void TakeOpenFormsSnapshot(System.IO.Stream stream)
        {
            try
            {
                // The reset comes before any bucket is built, so each snapshot starts from a fresh
                // serializer state.
                SnapshotSerializer.Reset();

                SnapshotBucket bucket = new SnapshotBucket("OpenForms", "1.0");
                SnapshotFormSerializer.TakeOpenFormsSnapshot(ref bucket);

                SerializeSnapshot(stream, bucket);
            }
            catch (Exception ex)
            {
                // After an error, the stream may already hold a partial snapshot, and the caller
                // is not told through an exception.
                Library.ShowError(ex, null);
            }
        }

        /// <summary>
        /// Take snapshot for main form
        /// </summary>
        public void TakeMainFormSnapshot(string filePath)
        {
            using (System.IO.FileStream stream = System.IO.File.Create(filePath))
            {
                TakeMainFormSnapshot(stream);
            }
        }

        public void TakeMainFormSnapshot(System.IO.Stream stream)
        {
            try
            {
                SnapshotSerializer.Reset();

                SnapshotBucket bucket = new SnapshotBucket("MainForm", "1.0");
                SnapshotFormSerializer.TakeMainFormSnapshot(ref bucket);

                SerializeSnapshot(stream, bucket);
            }
            catch (Exception ex)
            {
                Library.ShowError(ex, null);
            }
        }

        #endregion

        #region Protected
        /// <summary>
        /// Serialize Snapshot node to the specified stream
        /// </summary>
        protected void SerializeSnapshot(System.IO.Stream stream, SnapshotBucket bucket)
        {
            // create a snapshot node to hold the scene serialization
            Snapshot snapshot = new Snapshot();
            XmlDocument document = new XmlDocument();

            // The element comes from a local document and serves only as the container for the
            // converted bucket tree.
            snapshot.Data = document.CreateElement("Buckets");
            BucketToNode(bucket, snapshot.Data);

            XmlWriterSettings xws = new XmlWriterSettings();
            // With CheckCharacters on, characters that are invalid in XML make the write throw,
            // which the public callers report through Library.ShowError.
            xws.CheckCharacters = true;
            xws.Indent = true;
            xws.OmitXmlDeclaration = true;

            // The parent scene node
            XmlWriter snapshotWriter = XmlWriter.Create(stream, xws);
            // Namespaces with empty names keep XmlSerializer from adding its default xsi and xsd
            // declarations to the root element.
            XmlSerializerNamespaces xsn = new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName(String.Empty), new XmlQualifiedName(String.Empty) });

            // serialize the snapshot node to the snapshotWriter
            XmlSerializer xmlSerializer1 = new XmlSerializer(typeof(Snapshot));
            xmlSerializer1.Serialize(snapshotWriter, snapshot, xsn);
        }

        protected void BucketToNode(SnapshotBucket bucket, XmlNode parentNode)
        {
            // add version as an attribute of the bucket node
            XmlNode bucketNode = XmlUtils.AddAttribNode(parentNode, bucket.Name, "Version", bucket.BucketVersion);

            // add name-valuse pair to bucket
            foreach (SnapshotValue value in bucket.Values)
            {
                // add as bucketNode to ensure name uniqueness
                XmlNode valueNode = XmlUtils.AddNode(bucketNode, value.Name, value.Value);
                // Attributes with a null key are skipped, while null attribute values are passed
                // through to XmlUtils.AddAttribValue.
                foreach (System.Collections.DictionaryEntry entry in value.Attributes)
                {
                    if (entry.Key != null)
                    {
                        XmlUtils.AddAttribValue(valueNode, entry.Key.ToString(), entry.Value);
                    }
                }
            }

            // add value to bucket
            foreach (SnapshotBucket childBucket in bucket.Buckets)
            {
                // recurse into child folder
                BucketToNode(childBucket, bucketNode);
            }
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// The root XmlElement for a scene
        /// </summary>
        [XmlRoot("Snapshot")]
        public class Snapshot
        {
            /// <summary>
            /// Data holds the Buckets element built by SerializeSnapshot and is written by
            /// XmlSerializer inside the Snapshot root.
            /// </summary>
            public XmlNode Data;
        }

        #endregion //Private Classes
    }
}
