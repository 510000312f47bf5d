/*
 * Checks that a context built from a Json instance resolves Vector3 by its bare name, so Eval
 * returns an equal struct.
 */
using UnityEngine;
using UnityScript.Scripting;
using Xunit;

public class EvaluatorTests {
    [Fact]
    public void eval_names_unity_types_through_json_imports_and_references ()
    {
        var context = new Json.JenkinsEvaluationContext(new Json());
        Assert.Equal(new Vector3(1, 2, 3), Evaluator.Eval(context, "new Vector3(1, 2, 3)"));
    }
}
