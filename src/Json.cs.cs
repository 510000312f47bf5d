/*
 * Downloads a JSON job list on start and every five seconds after that, then places or updates one
 * cube per job in a grid. Start and Update launch the load_jenkins_data coroutine, which fetches
 * the URL and parses the body by evaluating a JSON.parse call through the UnityScript evaluator.
 * It stores the result in jenkins_data and calls handle_jenkins_data to lay out the cubes. The
 * component is also the evaluator's domain provider, supplying its domain, imports and assembly
 * references. Each frame, Update spins the cubes of jobs whose color is one of three "_anime"
 * values.
 */
using UnityEngine;
using System.Collections;

using UnityScript;
using UnityScript.Lang;

using Boo.Lang.Runtime;


[System.Serializable]
public class Json: MonoBehaviour, UnityScript.Scripting.IEvaluationDomainProvider {
    
    // Use this for initialization
    public virtual void Start ()
    {
        // next_update starts at 5, so the first refresh comes once Time.time passes five seconds,
        // while Start loads the data immediately.
        next_update = 5;
        StartCoroutine_Auto(load_jenkins_data());
    }
    
    // Update is called once per frame
    public virtual void Update ()
    {
        // jenkins_data stays null until the first download finishes, so nothing spins before then.
        if (jenkins_data != null)
        for (var j = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", j, UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "length"))); j++)
        {
            // Only these three color values rotate a cube; any other value leaves it still.
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), string.Empty, new object[]{j}), string.Empty, new object[]{"color"}), "blue_anime") || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), string.Empty, new object[]{j}), string.Empty, new object[]{"color"}), "red_anime") || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), string.Empty, new object[]{j}), string.Empty, new object[]{"color"}), "aborted_anime"))
            {
                var job_name = RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), string.Empty, new object[]{j}), string.Empty, new object[]{"name"});
                if (!(job_name is string))
                    job_name = RuntimeServices.Coerce(job_name, typeof(string));
                GameObject g = GameObject.Find((string)job_name);
                // Scaling by Time.deltaTime turns this into 60 degrees per second about the x
                // axis, whatever the frame rate.
                g.transform.Rotate(60 * Time.deltaTime, 0, 0);
            }
        }
        // next_update is an object holding an int at first and a float later, so the comparison
        // goes through runtime operator dispatch.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time, next_update))) {
            next_update = Time.time + 5;
            Debug.Log("Refreshing Data");
            StartCoroutine_Auto(load_jenkins_data());
        }
    }
    
    /// <summary>
    /// Yielding the request resumes the coroutine only after the download completes.
    /// </summary>
    public virtual System.Collections.IEnumerator load_jenkins_data ()
    {
        // The context carries url and www across the yield and links evaluation back to this
        // component as domain provider.
        var context = new Json.JenkinsEvaluationContext(this);
        context.url = jenkins_url;
        context.www = new WWW(context.url);
        yield return context.www;
        // Serialize turns the body into a quoted, escaped JSON string literal, so the evaluated
        // code is one JSON.parse call on that text.
        jenkins_data = UnityScript.Scripting.Evaluator.Eval (context, "JSON.parse(" + System.Text.Json.JsonSerializer.Serialize(context.www.text) + ")");
        handle_jenkins_data();
    }
    
    public virtual void handle_jenkins_data ()
    {
        // The grid starts at (-13, 6), and each cube is 8 units right of the last; each new row is
        // 2 units lower.
        int x = -13, y = 6, xmove = x, ymove = y, xgap = 8, ygap = -2;
        for (var j = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", j, UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), "length"))); j++)
        {
            var job_name = RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), string.Empty, new object[]{j}), string.Empty, new object[]{"name"});
            if (!(job_name is string))
                job_name = RuntimeServices.Coerce(job_name, typeof(string));
            GameObject g = GameObject.Find((string)job_name);
            // Reusing the object with this name means each refresh moves and recolors the same
            // cubes instead of adding more.
            if (!g)
                g = GameObject.CreatePrimitive(PrimitiveType.Cube);
            g.name = (string)job_name;
            g.transform.localScale = new Vector3(7,1,1);
            // blue and blue_anime share GreenCube's material; every other color takes RedCube's.
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), string.Empty, new object[]{j}), string.Empty, new object[]{"color"}), "blue") || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(RuntimeServices.GetSlice(RuntimeServices.GetSlice(this, "jenkins_data", new object[]{"jobs"}), string.Empty, new object[]{j}), string.Empty, new object[]{"color"}), "blue_anime"))
                g.renderer.material = GameObject.Find("GreenCube").renderer.material;
            else
                g.renderer.material = GameObject.Find("RedCube").renderer.material;
            // Trace: x goes -13, -5, 3, 11 and then 19, which fails the test, so the fifth cube
            // wraps to (-13, 4); rows hold four cubes.
            if (xmove < 14)
            {
                g.transform.position = new Vector3(xmove, ymove, 0);
                xmove = xmove + xgap;
            }
            else
            {
                xmove = x;
                ymove = ymove + ygap;
                g.transform.position = new Vector3(xmove, ymove, 0);
                xmove = xmove + xgap;
            }
        }
    }
    
    public virtual void Main ()
    {}
    [System.Serializable]
    public class JenkinsEvaluationContext: UnityScript.Scripting.EvaluationContext {
        
        public string url;
        
        public UnityEngine.WWW www;
        
        public JenkinsEvaluationContext (UnityScript.Scripting.IEvaluationDomainProvider container): base (container) {}
        
        public JenkinsEvaluationContext () {}
    }
    public System.Object next_update;
    
    public string jenkins_url = "http://jenkins.example:8080/api/json";
    
    /// <summary>
    /// Parsed result of the latest download, replaced on each refresh.
    /// </summary>
    public System.Object jenkins_data;
    
    /// <summary>
    /// Created on the first call to GetEvaluationDomain and reused for every later evaluation.
    /// </summary>
    private UnityScript.Scripting.EvaluationDomain evaluation_domain;
    
    public virtual UnityScript.Scripting.EvaluationDomain GetEvaluationDomain ()
    {
        return evaluation_domain ?? (evaluation_domain = new UnityScript.Scripting.EvaluationDomain());
    }
    
    public virtual System.String[] GetImports ()
    {
        // Namespaces imported into the evaluated code.
        return new System.String[]{"UnityEngine", "System.Collections", "UnityEditor"};
    }
    
    public virtual System.Reflection.Assembly[] GetAssemblyReferences ()
    {
        return EvalAssemblyReferences.Value;
    }
}
