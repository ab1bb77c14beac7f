/*
 * Empty component that BackgroundToggler looks up and restarts after each colour switch.
 */
using UnityEngine;

public class BackgroundMacki : MonoBehaviour {

}
