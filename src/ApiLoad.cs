/*
 * Holds the API base address, taken from an environment variable or a built-in fallback.
 */
using UnityEngine;
using SimpleJSON;

public class ApiLoad : MonoBehaviour {
	private static string api_url = System.Environment.GetEnvironmentVariable("GAME_API_URL") ?? "https://www.arcade-api.example";
	public static string getApiURL(){
		return api_url;
	}
}
