// Part of the start's example: a button of the scene, with the message it sends to MainController.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public string message;
}
