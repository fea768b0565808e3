/*
 * Asset that names a scene by name and build index, so a level can be picked in the inspector and
 * handed to LevelManager, which loads it by SceneName.
 */
using System;
using UnityEngine;

using framework.utilities.attributes;

namespace framework.core {
	[Serializable]
	[CreateAssetMenu(menuName = "Scriptable Objects/Level")]
	public class Level : ScriptableObject {
		[SerializeField, ReadOnly] private string Name;
		[SerializeField, ReadOnly] private int BuildIndex;

		public string SceneName {
			get => Name;
			set { Name = value;  }
		}

		public int SceneBuildIndex {
			get => BuildIndex;
			set { BuildIndex = value;  }
		}
	}
}
