/*
 * Holds the fixed assembly list handed to the script evaluator: the executing assembly plus those
 * defining object, the Boo runtime, the engine and the UnityScript compiler.
 */
using System;
using System.Reflection;

using Boo.Lang;
using UnityEngine;
using UnityScript.Scripting;
[Serializable]
internal class EvalAssemblyReferences {
	
		
		[NonSerialized]
		public static readonly Assembly[] Value = new Assembly[]{Assembly.GetExecutingAssembly(), typeof(object).Assembly, typeof(Boo.Lang.AbstractGenerator).Assembly, typeof(AndroidJavaObject).Assembly, typeof(UnityScript.UnityScriptCompiler).Assembly};
}
