/*
 * Turns a C# boolean expression over a SystemEvent into a chain filter by compiling it at run
 * time. The constructor wraps the expression in a generated class that implements IPredicat. It
 * compiles that class in memory with the CodeDOM C# provider and keeps one instance of it. Compile
 * problems are raised as CompiledEventFilterException with every compiler message.
 * EvaluateCondition then runs that instance on each event and wraps any runtime failure in an
 * event-filter error.
 */
using System.CodeDom.Compiler;
using System.Text;
using Microsoft.CSharp;
using System;
using System.Text.RegularExpressions;
using JALNOBEX.Common.Collections;
using JALNOBEX.Common.Events;
using JALNOBEX.Common.Errors;

namespace JALNOBEX.Event.Manager
{
    public class CompiledEventFilter : BaseChainFilter<SystemEvent>
    {
        /// <summary>
        /// Created once in the constructor and reused for every evaluation.
        /// </summary>
        private IPredicat filter;

        /// <summary>
        /// Gets rid of all 'boolean(' 'anything' ']' statements - which are irrelevant for C# compiling and running
        /// </summary>
        private string cleanXPath(string xpathStr)
        {
            return System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(xpathStr, @"\bboolean.(?<KUKU>[^\[]+)", ""), @"//w+:SimpleItem", ""), @"\[", ""), @"\]", ""), @"@Name", "sysEvent."), @"@Value", ""), @"and", "&&"), @"or", "||");

        }

        /// <summary>
        /// The predicate text is inserted verbatim as the return expression, with the event named
        /// e; for example, "e != null" becomes "return e != null;".
        /// </summary>
        public CompiledEventFilter(string predicate)
        {
            using (CSharpCodeProvider codeProvider = new CSharpCodeProvider())
            {
                CompilerParameters parameters = new CompilerParameters();
                // GenerateInMemory loads the compiled assembly into the current process, so
                // CompiledAssembly stays usable after the provider is disposed.
                parameters.GenerateInMemory = true;
                parameters.GenerateExecutable = false;
                // Only this assembly is added explicitly, so any type the predicate uses must come
                // from it or from the compiler's default references.
                parameters.ReferencedAssemblies.Add("JALNOBEX.Common.Events.dll");

                // create the code for the fly.
                StringBuilder codeToCompile = new StringBuilder();
                codeToCompile.AppendLine("public class DynamicEventPredicat : JALNOBEX.Common.Events.IPredicat");        // interface
                codeToCompile.AppendLine("{");
                codeToCompile.AppendLine("    public bool Evaluate(JALNOBEX.Common.Events.SystemEvent e)");              // Interface Method
                codeToCompile.AppendLine("    {");
                // The predicate must be a single C# boolean expression, or compilation fails.
                codeToCompile.AppendLine(string.Format("        return {0};", predicate));                            // Insert the condition
                codeToCompile.AppendLine("    }");
                codeToCompile.AppendLine("}");

                // compile & see if you have any error.
                CompilerResults results = codeProvider.CompileAssemblyFromSource(parameters, new string[] { codeToCompile.ToString() });
                // The collection also holds warnings, so every message, warnings included, goes
                // into the exception text, one per line.
                if (results.Errors.HasErrors)
                {
                    StringBuilder errorMessage = new StringBuilder();
                    foreach (CompilerError error in results.Errors)
                    {
                        errorMessage.AppendLine(error.ToString());
                    }
                    throw new CompiledEventFilterException(errorMessage.ToString());
                }

                // if you reach here, that means you compiled successfully. Perform logic on the compiled assembly.
                Type predicatType = results.CompiledAssembly.GetType("DynamicEventPredicat");
                // The generated class has no namespace, so it is looked up by its bare name and
                // created through its implicit parameterless constructor.
                filter = (IPredicat)Activator.CreateInstance(predicatType);
            }
        }

        /// <summary>
        /// A failure inside the predicate, such as a null member access, is rethrown as an
        /// event-filter error that carries the event's text and the original exception.
        /// </summary>
        public override bool EvaluateCondition(SystemEvent e)
        {
            try
            {
                return filter.Evaluate(e);
            }
            catch (Exception ex)
            {
                throw ErrorException.EventFilter(e.ToString(), ex);
            }
        }
    }
}
