// Stand-in for CN Controls' CNAbstractController: MouseLook only declares a field of this type.
using UnityEngine;

public abstract class CNAbstractController : MonoBehaviour
{
}
