/*
 * An empty MonoBehaviour; it has no fields or methods to run.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
}
