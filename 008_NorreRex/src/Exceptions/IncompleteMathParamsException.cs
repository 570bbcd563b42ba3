/*
 * Signals incomplete math parameters; unlike its neighbours it derives straight from Exception,
 * not ApplicationException.
 */
using System;

namespace NorreRex.Exceptions
{
    public class IncompleteMathParamsException : Exception
    {
        public IncompleteMathParamsException(string _strMessage)
            : base(_strMessage)
        { }

        public IncompleteMathParamsException()
        {}
    }
}
