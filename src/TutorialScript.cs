using UnityEngine;

/// <summary>
/// Marks the tutorial scene; AudioLoader loads no theme music where one is found.
/// </summary>
public class TutorialScript : MonoBehaviour
{
}
