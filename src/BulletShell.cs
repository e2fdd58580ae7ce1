/*
 * Marks a spent bullet shell object; the class holds no code.
 */
using UnityEngine;

public class BulletShell : MonoBehaviour
{
}
