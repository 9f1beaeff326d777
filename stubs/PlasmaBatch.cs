// Stand-in for PlasmaBatch, a render effect: only its colour is set by the game.
using UnityEngine;

public class PlasmaBatch : MonoBehaviour
{
	public Color Col { get; set; }
}
