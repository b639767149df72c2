/*
 * Builds the ALLO command, which reserves space for a file and can also give a record size. The
 * values are checked at construction and formatted into the command text by ToString.
 */
using System;
using System.Globalization;

namespace Xceed.Ftp.Engine
{
    internal class AllocateFtpCommand : FtpCommand
    {
        private long m_maxFileSize;
        /// <summary>
        /// -1 marks "no record size", so ToString leaves the R part out; any value from 0 up is
        /// sent after an R.
        /// </summary>
        private long m_maxRecordSize = -1;

        public AllocateFtpCommand( long maxFileSize, long maxRecordSize )
        {
            if( maxFileSize < 0 )
                throw new ArgumentException( "The maximum file size cannot be negative.", "maxFileSize" );
            if( maxRecordSize < -1 )
                throw new ArgumentException( "The maximum record size cannot be less than -1.", "maxRecordSize" );

            m_maxFileSize = maxFileSize;
            m_maxRecordSize = maxRecordSize;
        }

        /// <summary>
        /// The single-argument form passes -1, so no record size is sent.
        /// </summary>
        public AllocateFtpCommand( long maxFileSize )
            : this( maxFileSize, -1 )
        {
        }

        protected AllocateFtpCommand( AllocateFtpCommand template )
            : base( template )
        {
            m_maxFileSize = template.m_maxFileSize;
            m_maxRecordSize = template.m_maxRecordSize;
        }

        public long MaxFileSize
        {
            get
            {
                return m_maxFileSize;
            }
        }

        public long MaxRecordSize
        {
            get
            {
                return m_maxRecordSize;
            }
        }

        public override BaseFtpCommand GetCopy()
        {
            return new AllocateFtpCommand( this );
        }

        public override string ToString()
        {
            // Invariant culture keeps the digits plain whatever the thread culture is. For
            // example, 1000 with a record size of 512 gives "ALLO 1000 R 512", and 1000 with -1
            // gives just "ALLO 1000".
            string result = "ALLO " + m_maxFileSize.ToString( CultureInfo.InvariantCulture );

            if( m_maxRecordSize != -1 )
            {
                result += " R " + m_maxRecordSize.ToString( CultureInfo.InvariantCulture );
            }

            return result;
        }
    }
}
