/*
 * Static tuning values for speeds, delays, bonus counts and bubble timing, readable from any
 * script without an instance.
 */
using UnityEngine;

    public class s_Const : MonoBehaviour {
        public static float platforms_fade_out_speed = 4.0f;
        public static float drop_cats_delay = 0.2f;
        public static string appDataDir = "/Dalvetra Entertainment/Example Studio/Claws and Feathers 3";
        public static int bonus_3_lightnings_count = 7;
        public static int bonus_4_paintdrops_count = 7;
        /// <summary>
        /// The lower and upper bounds for the interval between bubble appearances.
        /// </summary>
        public static float bubble_show_interval_min = 30f;
        public static float bubble_show_interval_max = 40f;
        public static float bubble_show_duration = 0.75f;
    }
