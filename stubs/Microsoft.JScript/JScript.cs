// Stand-in for Microsoft.JScript (a .NET Framework assembly that Mono does not have): only the two
// members FcGrid calls. Formula text is evaluated by the JavaScript interpreter Jint.
using System;

namespace Microsoft.JScript.Vsa
{
    /// <summary>Script engine handle; holds the Jint engine that evaluates the text.</summary>
    public class VsaEngine
    {
        internal readonly Jint.Engine Engine = new Jint.Engine();

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }
    }
}

namespace Microsoft.JScript
{
    public class Eval
    {
        /// <summary>Evaluates the script text and returns its value (a number for arithmetic).</summary>
        public static object JScriptEvaluate(object source, Vsa.VsaEngine engine)
        {
            return engine.Engine.Evaluate(Convert.ToString(source)).ToObject();
        }
    }
}
