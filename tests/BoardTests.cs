/*
 * Drives Json against a local HTTP listener that answers every request with whatever string the
 * jobs field holds at that moment, so a test can change the job list between Start and Update.
 * xUnit builds a new instance for each test, so the constructor runs before every test and Dispose
 * closes the listener after it. Each job cube is checked as one string of position, scale,
 * material name and rotation, built by cube.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// Serves the test's job list on 127.0.0.1 and sets the scene up as example/Program.cs does.
public class BoardTests: IDisposable {
    HttpListener server = new HttpListener();

    string jobs;

    Json json = new Json { jenkins_url = "http://127.0.0.1:8093/api/json" };

    public BoardTests ()
    {
        // GameObject.scene is static and shared, so it is cleared first; otherwise cubes left by
        // an earlier test would be found by name and counted.
        GameObject.scene.Clear();
        new GameObject("GreenCube").renderer.material = new Material { name = "green" };
        new GameObject("RedCube").renderer.material = new Material { name = "red" };
        server.Prefixes.Add("http://127.0.0.1:8093/");
        server.Start();
        // The loop never ends by itself; once Dispose closes the listener, GetContext throws and
        // the task ends.
        Task.Run(() => {
            while (true) {
                var context = server.GetContext();
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(jobs));
                context.Response.Close();
            }
        });
    }

    public void Dispose ()
    {
        server.Close();
    }

    static string cube (string name)
    {
        var g = GameObject.Find(name);
        return g.transform.position + " " + g.transform.localScale + " " + g.renderer.material.name + " " + g.transform.eulerAngles;
    }

    [Fact]
    public void start_lays_out_a_cube_a_job_four_to_a_row_coloured_by_state ()
    {
        jobs = """{"jobs":[{"name":"a","color":"blue"},{"name":"b","color":"blue_anime"},{"name":"c","color":"red_anime"},{"name":"d","color":"aborted"},{"name":7,"color":"disabled"}]}""";
        json.Start();
        // Seven objects: the two template cubes plus one cube per job.
        Assert.Equal(7, GameObject.scene.Count);
        // Columns step by 8 from x = -13 (-13, -5, 3, 11), and the fifth job wraps to a new row 2
        // lower; blue and blue_anime come out green, and every other colour here comes out red.
        Assert.Equal("(-13, 6, 0) (7, 1, 1) green (0, 0, 0)", cube("a"));
        Assert.Equal("(-5, 6, 0) (7, 1, 1) green (0, 0, 0)", cube("b"));
        Assert.Equal("(3, 6, 0) (7, 1, 1) red (0, 0, 0)", cube("c"));
        Assert.Equal("(11, 6, 0) (7, 1, 1) red (0, 0, 0)", cube("d"));
        // A numeric name still gives a cube found as "7".
        Assert.Equal("(-13, 4, 0) (7, 1, 1) red (0, 0, 0)", cube("7"));
        // An empty job list makes Start throw.
        jobs = "{jobs: []}";
        Assert.ThrowsAny<Exception>(() => json.Start());
    }

    [Fact]
    public void update_turns_building_jobs_and_loads_again_after_next_update ()
    {
        jobs = """{"jobs":[{"name":"a","color":"blue_anime"},{"name":"b","color":"red"}]}""";
        json.Start();
        jobs = """{"jobs":[{"name":"a","color":"red"},{"name":"b","color":"red"},{"name":"c","color":"blue"}]}""";
        Time.deltaTime = 0.5f;
        Time.time = 1;
        // At deltaTime 0.5 the building job a has turned 30 degrees about x, b has not turned, and
        // the new job c is not loaded yet.
        json.Update();
        Assert.Equal("(-13, 6, 0) (7, 1, 1) green (30, 0, 0)", cube("a"));
        Assert.Equal("(-5, 6, 0) (7, 1, 1) red (0, 0, 0)", cube("b"));
        Assert.Null(GameObject.Find("c"));
        // By time 6 the list has been loaded again: a keeps turning, to 60 degrees, but shows red,
        // and c takes the third slot at x = 3.
        Time.time = 6;
        json.Update();
        Assert.Equal("(-13, 6, 0) (7, 1, 1) red (60, 0, 0)", cube("a"));
        Assert.Equal("(3, 6, 0) (7, 1, 1) green (0, 0, 0)", cube("c"));
    }
}
