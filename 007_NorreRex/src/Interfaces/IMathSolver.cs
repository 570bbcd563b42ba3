/*
 * Declares an equation evaluator. Each GetMathValue method evaluates an equation string against a
 * name-to-value dictionary and a Type, returning int, nullable double, nullable DateTime, string
 * or Answer. Parse checks an equation, the available functions can be listed, and SetDataProvider
 * supplies the client data provider. With no access modifier, the interface is internal.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    interface IMathSolver
    {
        int GetMathValueInt(string _equation, Dictionary<string, object> _values, Type _typeof);
        double? GetMathValueDouble(string _equation, Dictionary<string, object> _values, Type _typeof);
        DateTime? GetMathValueDateTime(string _equation, Dictionary<string, object> _values, Type _typeof);
        string GetMathValueString(string _equation, Dictionary<string, object> _values, Type _typeof);
        Answer GetMathValueAnswer(string _equation, Dictionary<string, object> _values, Type _typeof);
        bool Parse(string _equation);
        List<NameValueParameter<string>> GetMathFunctions();
        string[] GetAllFunctionNames();

        void SetDataProvider(IClientDataProvider _provider);
    }
}
