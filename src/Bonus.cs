/*
 * An empty MonoBehaviour; its object gets no behaviour from it.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
}
