using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib
{
    public class Manifest
    {
        protected IDictionary<string, string> m_TrackAttributes;	//each key-value pair represents an attribute of the LiveServerManifest's track section element

        /// <summary>
        /// Creates a LiveServerManifest section with default attributes, which can be updated according to actual needs.
        /// </summary>
        public Manifest()
        {
            m_TrackAttributes = new Dictionary<string, string>();   //	In default implementation, we do not need to store track attributes as a list

            // Every attribute is set here because the getters index the dictionary directly and
            // would throw KeyNotFoundException for a missing key.
            this.TrackID = 1;
            this.TrackName = "ad-insert";  //Can be any string.Mandatory to keep one consistent between client and server as key identifier
            this.ParentTrackName = "video";
            this.ManifestOutput = true;
            this.Subtype = "ADVT";
        }

        /// <summary>
        /// Creates a LiveServerManifest section with default attributes, which can be updated according to actual needs.
        /// </summary>
        public Manifest(string trackName)
        {
            m_TrackAttributes = new Dictionary<string, string>();   //In default implementation, we do not need to store track attributes as a list

            this.TrackID = 1;
            this.TrackName = trackName;  //Can be any string.Mandatory to keep one consistent between client and server as key identifier
            this.ParentTrackName = "video";
            this.ManifestOutput = true;
            this.Subtype = "ADVT";
        }

        public uint TrackID
        {
            get
            {
                // The ID is stored as text for the manifest XML and parsed back on each read.
                return UInt32.Parse(m_TrackAttributes["trackID"]);
            }
            set
            {
                m_TrackAttributes["trackID"] = value.ToString();
            }
        }

        public string TrackName
        {
            get
            {
                return m_TrackAttributes["trackName"];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                m_TrackAttributes["trackName"] = value;
            }
        }

        public string ParentTrackName
        {
            get
            {
                return m_TrackAttributes["parentTrackName"];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                m_TrackAttributes["parentTrackName"] = value;
            }
        }

        public bool ManifestOutput
        {
            get
            {
                // Any stored value other than the exact string "true" reads as false.
                return m_TrackAttributes["manifestOutput"] == "true";
            }
            set
            {
                m_TrackAttributes["manifestOutput"] = (value ? "true" : "false");
            }
        }

        public string Subtype
        {
            get
            {
                return m_TrackAttributes["Subtype"];
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                m_TrackAttributes["Subtype"] = value;
            }
        }

        public uint Timescale
        {
            // The unit is 100 ns, so one second is 10,000,000. This value becomes the mvhd
            // timescale.
            get { return 10000000; }
        }


        /// <summary>
        ///  Generates the LiveServerManifest XML string to be embedded in the top-level MP4 box with fourcc "uuid"
        /// </summary>
        public Stream GenerateManifest()
        {
            //	Build the LiveServerManifest
            StringBuilder manifest = new StringBuilder(4096);


            manifest.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");

            manifest.AppendLine("    <smil xmlns=\"http://www.w3.org/2001/SMIL20/Language\">");
            manifest.AppendLine("        <head>");
            manifest.AppendLine("             <meta name=\"Meta Data\" content=\"Common meta data\" />");
            manifest.AppendLine("        </head>");
            manifest.AppendLine("    <body>");
            manifest.AppendLine("        <switch>");
            manifest.AppendLine("            <textstream src = \".\" systemBitrate = \"1000\">");
            // One param element is written per attribute, in the dictionary's enumeration order.
            foreach (KeyValuePair<string, string> kvPair in m_TrackAttributes)
            {
                manifest.Append("                ");
                manifest.AppendFormat("<param name=\"{0}\" value=\"{1}\" valuetype=\"data\" />", kvPair.Key, kvPair.Value);
                manifest.AppendLine();
            }
            manifest.AppendLine("            </textstream>");
            manifest.AppendLine("        </switch>");
            manifest.AppendLine("    </body>");
            manifest.AppendLine("</smil>");

            // GetBytes emits no byte order mark. The returned stream is positioned at 0, which
            // GenerateManifestBox relies on.
            byte[] manifestbytes = Encoding.UTF8.GetBytes(manifest.ToString());

            return new MemoryStream(manifestbytes);
        }

        /// <summary>
        /// 	Generates the moov box with its mvhd and trak boxes
        /// </summary>
        public MP4Box GeneratePopulatedMoovBox()
        {
            MP4Box moov = MP4BoxGenerator.GenerateMoovBox();
            // The next track ID is one past this track's ID.
            MP4Box mvhd = MP4BoxGenerator.GenerateMvhdBox(Timescale, TrackID + 1);
            moov.AppendChild(mvhd);
            //for text track, we generate an empty track box
            MP4Box trak = MP4BoxGenerator.GenerateTrakBox();

            moov.AppendChild(trak);

            // This must run after appending, since moov was created sized for its 8-byte header
            // only.
            moov.UpdateContainerSizes();

            return moov;
        }
    }
}
