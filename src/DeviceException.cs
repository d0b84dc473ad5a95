/*
 * Exception type for device access failures, carrying only a message.
 */
using System;

namespace DalleRex
{
    public class DeviceException : Exception
    {
        public DeviceException(string msg) : base(msg)
        {
        }
    }
}
