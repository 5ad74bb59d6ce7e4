/*
 * An empty MonoBehaviour that adds no behaviour to its object.
 */
using UnityEngine;

public class KoopaNormal : MonoBehaviour
{
}
