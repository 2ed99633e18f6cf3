/*
 * Write-only LibTiff stream whose client data must be a T2P; any other type throws
 * ArgumentException. Writes and seeks go to m_outputfile unless output is disabled or there is no
 * file. Written bytes are added to m_outputwritten. Read and Size return -1, and Close does
 * nothing, so the output file stays open.
 */
using System;
using System.IO;
using BitMiracle.LibTiff.Classic;

namespace BRIRONIX.DocumentFactory.LTiff
{
    internal class MyStream : TiffStream
    {
        public override int Read(object clientData, byte[] buffer, int offset, int count)
        {
            return -1;
        }

        public override void Write(object clientData, byte[] buffer, int offset, int count)
        {
            T2P t2p = clientData as T2P;

            if (t2p == null)
            {
                throw new ArgumentException("Unexpected type of client data", "clientData");
            }

            if (!t2p.m_outputdisable && t2p.m_outputfile != null)
            {
                t2p.m_outputfile.Write(buffer, offset, count);
                t2p.m_outputwritten += count;
            }
        }

        public override long Seek(object clientData, long offset, SeekOrigin origin)
        {
            T2P t2p = clientData as T2P;
            
            if (t2p == null)
            {
                throw new ArgumentException("Unexpected type of client data", "clientData");
            }
            
            if (!t2p.m_outputdisable && t2p.m_outputfile != null)
            {
                return t2p.m_outputfile.Seek(offset, origin);
            }

            // With output disabled, the requested offset is returned unchanged, so positions keep
            // moving while nothing is written.
            return offset;
        }

        public override void Close(object clientData)
        {
        }

        public override long Size(object clientData)
        {
            return -1;
        }
    }
}
