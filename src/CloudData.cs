/*
 * Pairs a serialized player data string with its last update text.
 */
using UnityEngine;
using VeltaRo;

class CloudData {
    public string player_data;
    public string last_update;
}
