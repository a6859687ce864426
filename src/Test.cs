/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
}
