using UnityEngine;

/// <summary>
/// Marks a spawn cell in the scene; LevelSpawns.CreateMarkers places a copy under each spawn.
/// </summary>
public class SpawnMarker : MonoBehaviour
{
}
