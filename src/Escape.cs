/*
 * Declares a MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class Escape : MonoBehaviour {


}
