/*
 * Concrete Vuforia behaviour that inherits everything from CloudRecoAbstractBehaviour unchanged.
 */
using UnityEngine;

namespace Vuforia
{
	public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
	{
	}
}
