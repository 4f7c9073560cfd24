/*
 * Picks a quality level from system RAM in megabytes in Awake and shows video and system memory at
 * Start.
 */
using UnityEngine;
	public class GetMemoryInfo : MonoBehaviour {
		public tk2dTextMesh TextMesh;
		void Awake() {
			if (SystemInfo.systemMemorySize >= 726) {
				QualitySettings.SetQualityLevel(0);
			}
			if (SystemInfo.systemMemorySize <= 726 && SystemInfo.systemMemorySize>=512) {
				QualitySettings.SetQualityLevel(1);
			}
			// At exactly 512 the previous check also matched; this later one wins, giving level 3.
			if (SystemInfo.systemMemorySize <= 512) {
				QualitySettings.SetQualityLevel(3);
			}
		}

		void Start() {
			TextMesh.text = "Video Memory = "+SystemInfo.graphicsMemorySize.ToString()+ " RAM = "+ SystemInfo.systemMemorySize.ToString();
			TextMesh.Commit();
		}

		void Update() {
		}
	}
