/*
 * Exception that signals a failure which aborts a whole exchange run, as distinct from the per-row
 * exceptions the exchange collects and returns.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion //using

namespace tellatro.Integrator.Exchange;

[Serializable]
public class FatalException : System.Exception
{
    public FatalException()
    {
    }

    public FatalException(string message) : base(message)
    {
    }

    public FatalException(string message, System.Exception inner) : base(message, inner)
    {
    }

    protected FatalException(
        SerializationInfo info,
        StreamingContext context) : base(info, context)
    {
    }
}
