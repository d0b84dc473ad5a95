/*
 * Defines an exception type that carries only a caller-supplied message.
 */
using System;

namespace DalleRex.Device
{
	public class PropertyException : Exception
	{
        public PropertyException(string msg)
            : base(msg)
        { }
	}
}
