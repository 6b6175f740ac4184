// The level scenes (Location_<n>).
using System.Collections.Generic;
using UnityEngine;
using static Build;

static class LevelScene
{
    public static void Register() { }

    public static void Describe(List<string> lines) { }
}
