using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Microsoft.MediaPlatform.ContentManager.AdInsertionLib
{
    public class PushEncoder
    {
        protected List<Stream> m_Outputs;
        protected String m_PushUrl;
        protected Manifest m_LiveServerManifest; // Manifest object is used as key identifier per fragment
        protected uint m_SequenceNumber;
        protected bool m_SparseMode;
        protected bool m_WriteMetadata;
        /// <summary>
        /// Guards m_Outputs, the request and post stream, and the sequence number. Trace stream
        /// changes take it so the list is not altered while boxes are serialized to it.
        /// </summary>
        protected object m_WriteLock;

        protected HttpWebRequest m_Request;
        protected Stream m_PostStream;

        public PushEncoder(string pushUrl, Manifest liveServerManifest, bool sparseMode)
        {
            m_PushUrl = pushUrl;
            m_LiveServerManifest = liveServerManifest;

            m_WriteLock = new object();

            //	just to be safe, it's a good idea to leave the sequence numbers at 1 until the first one is received
            m_Outputs = new List<Stream>();
            m_WriteMetadata = true;
            m_SequenceNumber = 1;
            m_Request = null;
            m_PostStream = null;
            m_SparseMode = sparseMode;
        }

        public void AddTraceStream(Stream str)
        {
            lock (m_WriteLock)
            {
                m_Outputs.Add(str);
            }
        }

        public void RemoveTraceStream(Stream str)
        {
            lock (m_WriteLock)
            {
                m_Outputs.Remove(str);
            }
        }


        /// <summary>
        /// Writes out a fragment as well as any metadata included here as well as any added to the encoder from the outside.
        /// </summary>
        /// <param name="frag">the fragment to write</param>
        public void Write(Fragment frag)
        {
            lock (m_WriteLock)
            {
                OpenPostStream(); // We could make this smarter so it doesn't call OpenPostStream w/ every write if it is open

                // OpenPostStream sets this again for each new request, so every POST body begins
                // with ftyp, the manifest uuid box and moov. With no push URL they are written
                // only once.
                if (m_WriteMetadata)
                {
                    MP4Box ftyp = MP4BoxGenerator.GenerateFtypBox();
                    ftyp.Serialize(this.m_Outputs);

                    MP4Box manifest = MP4BoxGenerator.GenerateManifestBox(m_LiveServerManifest.GenerateManifest());
                    manifest.Serialize(this.m_Outputs);

                    MP4Box moov = m_LiveServerManifest.GeneratePopulatedMoovBox(); // we only need to regenerate the manifest when it changes (should be same for all of the fragments)
                    moov.Serialize(this.m_Outputs);

                    m_WriteMetadata = false;
                }


                // m_SequenceNumber starts at 1 and rises by one per fragment. It is not reset when
                // a new POST starts.
                MP4Box moof = frag.GeneratePopulatedMoofBox(m_LiveServerManifest.TrackID, m_SequenceNumber);  // the track ID is taken from the manifest
                moof.Serialize(this.m_Outputs);

                MP4Box mdat = frag.GeneratePopulatedMdatBox();
                mdat.Serialize(this.m_Outputs);

                m_SequenceNumber++;

                DoPost();
            }
        }

        /// <summary>
        /// Ends the live server media stream, and makes the appropriate HTTP POST calls.
        /// </summary>
        public bool EndStream(bool signalEndOfStream)
        {
            lock (m_WriteLock)
            {
                //	in sparse mode, the post stream is closed after every write, so it is opened again here to send the end of the stream
                if (m_SparseMode)
                {
                    OpenPostStream();
                }

                //	the mfra box is attached to the end of the stream

                if (signalEndOfStream)
                {
                    MP4Box mfra = MP4BoxGenerator.GenerateMfraBox();
                    MP4Box mfro = MP4BoxGenerator.GenerateMfroBox();
                    mfra.AppendChild(mfro);
                    mfra.UpdateContainerSizes();
                    mfra.Serialize(m_Outputs);
                }

                // Outside sparse mode, when a push URL is set, a post must already be open,
                // otherwise ClosePostStream throws.
                ClosePostStream();

                // Always true; failures surface as exceptions.
                return true;
            }
        }



        protected void ClosePostStream()
        {
            if (String.IsNullOrEmpty(m_PushUrl))
                return; // trace streams only: no post stream was opened

            if (m_PostStream == null)
                throw new Exception("Unexpected: post stream is null");

            if (m_Request == null)
                throw new Exception("Unexpected: request is null");

            // The chunked body must be closed before GetResponse. The stream is also removed from
            // m_Outputs so later writes skip it.
            m_PostStream.Close();
            m_Outputs.Remove(m_PostStream);
            m_PostStream = null;

            HttpWebResponse response = null;

            try
            {
                response = m_Request.GetResponse() as HttpWebResponse;
                Console.WriteLine("Status Code: " + response.StatusCode);
            }
            catch (Exception oEx)
            {
                Console.WriteLine(oEx);
                response = (oEx as WebException)?.Response as HttpWebResponse;
                // Cleared before rethrowing so the next OpenPostStream starts a fresh request.
                m_Request = null;
                throw;
            }
            finally
            {
                // an open response holds one of the few connections allowed per host
                if (response != null)
                    response.Close();
            }

            m_Request = null;
        }



        protected void OpenPostStream()
        {

            // Does nothing while a request is open, or when only trace streams are used.
            if (m_Request == null && !String.IsNullOrEmpty(m_PushUrl))
            {
                    // This is a process-wide setting, so the body is sent without waiting for a
                    // 100-Continue reply.
                    ServicePointManager.Expect100Continue = false;

                    m_Request = (HttpWebRequest)WebRequest.Create(m_PushUrl);
                    m_Request.Method = "POST";
                        // Chunked because the body length is not known when the stream opens.
                        m_Request.SendChunked = true;

                    // -1 means no timeout, as the request stays open while fragments are pushed.
                    m_Request.Timeout = -1;
                    m_PostStream = m_Request.GetRequestStream();
                    m_Outputs.Add(m_PostStream);
                    m_WriteMetadata = true; // each post starts with the stream headers
            }

        }


        protected void DoPost()
        {
            if (m_PostStream != null)
                m_PostStream.Flush();

            // In sparse mode each fragment is sent as its own POST.
            if (m_SparseMode)
                ClosePostStream();
        }


    }
}
