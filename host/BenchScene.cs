// A scene holding TextMesh Pro's Benchmark03 example, built on request (--benchmark [textmesh]).
using UnityEngine;
using static Build;

static class BenchScene
{
    public static void Register(int spawnType) => EngineHost.RegisterScene("Benchmark03", () =>
    {
        Camera();
        var bench = Obj("Benchmark03").AddComponent<TMPro.Examples.Benchmark03>();
        bench.SpawnType = spawnType;
        bench.TheFont = new Font { name = "font", material = new Material() };
    });
}
