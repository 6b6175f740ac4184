// The story scenes and the credits.
using UnityEngine;
using static Build;

static class StoryScenes
{
    public static void Register() { }
}
