/*
 * Loads build index i + 1, so i 0 loads scene 1. Loading is asynchronous under a Pro license and
 * blocking otherwise.
 */
using UnityEngine;

public class LevelLoader {
	
	public static void LoadLevel(int i) {
	    
        if (Application.HasProLicense())
	        Application.LoadLevelAsync(i+1);
        else
	        Application.LoadLevel(i+1);
	}
	
}
