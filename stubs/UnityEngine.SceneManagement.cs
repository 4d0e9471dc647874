// Stand-in for the Unity engine (namespace UnityEngine.SceneManagement): scene loading, plus the two parts of
// its own that Unity's player does: the host's build list and one frame of the player loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Stand-in only: the host's build list, a scene's name and the code that builds it.
		public static Dictionary<string, Action> buildList = new Dictionary<string, Action>();
		static string pendingScene;
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		public static void LoadScene(string sceneName) {
			pendingScene = sceneName;
		}

		// Stand-in only: Start once per component, Update on every active one, collisions, then pending destroys and scene load.
		public static void Step(float seconds) {
			Time.deltaTime = seconds;
			Time.now += seconds;
			List<Component> live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			foreach (Component c in live) {
				if (!c.started) {
					c.started = true;
					GameObject.Call(c, "Start");
				}
			}
			foreach (Component c in live) {
				if (c.gameObject.activeInHierarchy) GameObject.Call(c, "Update");
			}
			Collide();
			foreach (var d in Object.pendingDestroys.Where(d => d.at <= Time.now).ToList()) {
				Object.pendingDestroys.Remove(d);
				d.obj.transform.parent?.children.Remove(d.obj.transform);
				d.obj.Remove();
			}
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				foreach (GameObject g in GameObject.scene) g.destroyed = true;
				GameObject.scene.Clear();
				Object.pendingDestroys.Clear();
				touching.Clear();
				buildList[name]();
			}
		}

		// Boxes are world position ± size × scale / 2; both objects hear of a pair that begins to touch.
		static void Collide() {
			List<BoxCollider2D> boxes = GameObject.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (!Touch(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					foreach (Component c in a.gameObject.components.ToList()) GameObject.Call(c, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					foreach (Component c in b.gameObject.components.ToList()) GameObject.Call(c, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
			touching = now;
		}
		static bool Touch(BoxCollider2D a, BoxCollider2D b) {
			Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
			return Math.Abs(pa.x - pb.x) * 2 <= a.size.x * sa.x + b.size.x * sb.x && Math.Abs(pa.y - pb.y) * 2 <= a.size.y * sa.y + b.size.y * sb.y;
		}
	}
}
