/*
 * Exception whose message is kept only in ErrMsg; the base Exception is constructed without it.
 */
using System;

namespace Utility.ServoDataStructure
{
    public class IllegalException : Exception
    {
        public string ErrMsg { get; private set; }

        public IllegalException(string msg)
        {
            ErrMsg = msg;
        }

    }
}
