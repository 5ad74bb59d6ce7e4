/*
 * An empty MonoBehaviour: attaching it adds no behaviour to its object.
 */
using UnityEngine;

public class BlackBox : MonoBehaviour
{
}
