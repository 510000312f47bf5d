// Replacement for UnityScript's compiler and evaluator: Eval hands the code on to Jint.
using System;
using System.Reflection;
using Jint;
using Jint.Runtime.Interop;

namespace UnityScript
{
    public class UnityScriptCompiler {}
}

namespace UnityScript.Lang
{
    public class UnityRuntimeServices {
        public static object GetProperty (object target, string name)
        {
            return target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase).GetValue(target);
        }
    }
}

namespace UnityScript.Scripting
{
    public interface IEvaluationDomainProvider {
        EvaluationDomain GetEvaluationDomain ();
        string[] GetImports ();
        Assembly[] GetAssemblyReferences ();
    }

    public class EvaluationDomain {
        public Engine engine;
    }

    public class EvaluationContext {
        public IEvaluationDomainProvider provider;

        public EvaluationContext (IEvaluationDomainProvider provider)
        {
            this.provider = provider;
        }

        public EvaluationContext () {}
    }

    public class Evaluator {
        // Evaluates the code as one expression in the engine that the provider's domain keeps.
        public static object Eval (EvaluationContext context, string code)
        {
            var domain = context.provider.GetEvaluationDomain();
            if (domain.engine == null) {
                var references = context.provider.GetAssemblyReferences();
                var imports = context.provider.GetImports();
                domain.engine = new Engine(options => options.AllowClr(references));
                foreach (var assembly in references)
                    foreach (var type in assembly.GetExportedTypes())
                        if (Array.IndexOf(imports, type.Namespace) >= 0)
                            domain.engine.SetValue(type.Name, TypeReference.CreateTypeReference(domain.engine, type));
            }
            // The code runs as JavaScript under Jint, not compiled as UnityScript as the real
            // Evaluator does; the parentheses make a leading brace read as an object literal
            // rather than a block.
            return domain.engine.Evaluate("(" + code + ")").ToObject();
        }
    }
}
