/*
 * Progress counters for a transfer. The total is fixed at construction and is zero when unknown.
 * The transferred count only grows through IncrementTransferred until SetCompleted is called, and
 * Percent derives a value from 0 to 100.
 */
using System;

using Xceed.Ftp;
using Xceed.Utils.Exceptions;

namespace Xceed.Ftp.Engine
{
  internal class ProgressionEventArgs : EventArgs
  {
    private const long TransferredThreashold = 0x00FFFFFFFFFFFFFFL;

    internal ProgressionEventArgs( long total )
    {
      if( total < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "total", total,
          "The total value cannot be negative. If you don't know it, use zero." );

      m_total = total;
    }

    public long Transferred
    {
      get
      {
        return m_transferred;
      }
    }

    public long Total
    {
      get
      {
        return m_total;
      }
    }

    /// <summary>
    /// A zero total gives 0, and reaching the total gives 100. For example, 50 of 200 gives 5000 /
    /// 200 = 25. At or above the threshold, both values are first shifted right by 7, so
    /// multiplying by 100 cannot overflow a long.
    /// </summary>
    public int Percent
    {
      get
      {
        if( m_total == 0 )
          return 0;

        if( m_transferred >= m_total )
          return 100;

        if( m_transferred < TransferredThreashold )
          return (int)( ( m_transferred * 100 ) / m_total );
        else
          return (int)( ( m_transferred >> 7 ) * 100 / ( m_total >> 7 ) );
      }
    }

    public bool Completed
    {
      get
      {
        return m_completed;
      }
    }

    internal void SetCompleted()
    {
      m_completed = true;
    }

    /// <summary>
    /// Rejects negative values and any increment after SetCompleted.
    /// </summary>
    internal void IncrementTransferred( long value )
    {
      if( value < 0 )
        ThrowException.ThrowArgumentOutOfRangeException( "value", value,
          "You cannot decrement the transferred count." );

      if( m_completed )
        throw new FtpInternalException(
          "Cannot increment transferred count once flagged as last progression." );

      m_transferred += value;
    }
    #region Private Members

    private long m_transferred;
    private long m_total;
    private bool m_completed;

    #endregion
  }
}
