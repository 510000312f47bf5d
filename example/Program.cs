// The host: it does the engine's part for src/Json.cs.cs, and no more.
using System;
using System.Threading;
using UnityEngine;

new GameObject("GreenCube").renderer.material = new Material { name = "green" };
new GameObject("RedCube").renderer.material = new Material { name = "red" };
// args[0] is the Jenkins URL and must be given; Start runs once, before the frame loop begins.
var json = new Json { jenkins_url = args[0] };
json.Start();
// args[1] gives the run length in seconds, 12 by default; at ten frames a second, 12 seconds gives
// 120 frames.
var seconds = args.Length > 1 ? float.Parse(args[1]) : 12;
Time.deltaTime = 0.1f;
for (var frame = 1; frame <= seconds * 10; frame++) {
    Thread.Sleep(100);
    // Time.time is set before each Update to frame times 0.1, so frame 30 reads 3 seconds.
    Time.time = frame * Time.deltaTime;
    json.Update();
}
foreach (var g in GameObject.scene)
    Console.WriteLine(g.name + " " + g.transform.position + " " + g.transform.localScale + " " + g.renderer.material.name + " " + g.transform.eulerAngles);
