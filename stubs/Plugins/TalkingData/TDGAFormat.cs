// Part of the stand-in for the TalkingData game analytics SDK: prints each call as
// "[analytics] Class.Method(arguments)", numbers in invariant form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

static class TDGAFormat
{
    public static void Print(string call, params object[] args)
    {
        Console.WriteLine("[analytics] " + call + "(" + string.Join(", ", args.Select(Show)) + ")");
    }

    static string Show(object value)
    {
        switch (value)
        {
            case null:
                return "null";
            case string s:
                return "\"" + s + "\"";
            case IDictionary<string, object> map:
                return "{" + string.Join(", ", map.Select(p => p.Key + ": " + Show(p.Value))) + "}";
            case IFormattable f:
                return f.ToString(null, CultureInfo.InvariantCulture);
            default:
                return value.ToString();
        }
    }
}
