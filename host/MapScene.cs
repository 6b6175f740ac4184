// The map scene.
using System.Collections.Generic;
using UnityEngine;
using static Build;

static class MapScene
{
    public static void Register() { }

    public static void Describe(List<string> lines) { }
}
