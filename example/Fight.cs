// The engine's part: builds the fight scene (level 0) in code from the game's classes, and steps
// it one frame a line of standard input, the names of the keys held during that frame.
using System;
using System.Linq;
using UnityEngine;

public static class Fight {
	public static Animation_torsavia[] fighters;
	public static Animation_Yaka yaka;
	public static Animation_hadoken hadoken;
	public static load_random background;
	static int frame;
	static int[] shown;

	public static void Main () {
		Load ();
		Console.WriteLine ("background: " + background.spriteRenderer.sprite.name);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Step (line);
		}
	}

	public static void Load () {
		// Every input line is one frame of 0.1 s, so a velocity of 5 moves a body 0.5 per frame.
		Time.deltaTime = 0.1f;
		// Build is reached through the level table instead of being called directly, so reloading
		// level 0 rebuilds the whole scene, fighters included.
		Application.levels = new Action[] { Build };
		Application.LoadLevel (0);
	}

	static void Build () {
		// Player1 starts at x = -3 and Player2 at 3, and each one's fireball is aimed at the
		// other's tag.
		fighters = new [] { Fighter ("Player1", "Player2", -3), Fighter ("Player2", "Player1", 3) };
		// Enemies can be linked only after both fighters exist.
		fighters [0].ennemis = fighters [1];
		fighters [1].ennemis = fighters [0];
		// Only Player2 is rebound; Player1 keeps the component's own keys.
		var player2 = fighters [1];
		player2.keyLeft = KeyCode.J;
		player2.keyRight = KeyCode.L;
		player2.keyJump = KeyCode.I;
		player2.keyDown = KeyCode.K;
		player2.keyPunch = KeyCode.N;
		player2.keysHado = new [] { KeyCode.U, KeyCode.J, KeyCode.M };

		var scenery = new GameObject ("background");
		background = scenery.AddComponent<load_random> ();
		background.spriteRenderer = scenery.AddComponent<SpriteRenderer> ();
		// Blank placeholders: no art.
		background.bgs = new [] { new Sprite { name = "bg1" }, new Sprite { name = "bg2" }, new Sprite { name = "bg3" } };

		var body = new GameObject ("Yaka");
		body.AddComponent<Animator> ();
		body.AddComponent<Rigidbody2D> ();
		yaka = body.AddComponent<Animation_Yaka> ();
		hadoken = new GameObject ("hadoken").AddComponent<Animation_hadoken> ();
		hadoken.gameObject.AddComponent<Animator> ();

		// This is reset on every build, so a rebuilt scene's fighters start from animation 0 with
		// no leftover events.
		shown = new int [2];
		// Start runs only once every object and cross-reference exists. The array copy keeps the
		// loop steady if a Start adds objects.
		foreach (var o in GameObject.scene.ToArray ()) {
			o.SendMessage ("Start");
		}
	}

	static Animation_torsavia Fighter (string tag, string enemy, float x) {
		// Each fighter faces the middle: x = -3 gives 1 and x = 3 gives -1. At x = 0 the facing
		// would be 0, which centres the punch box on the body and zeroes hado_vitesse.
		var facing = -Math.Sign (x);
		var body = new GameObject (tag) { tag = tag };
		body.transform.position = new Vector3 (x, 0, 0);
		body.AddComponent<Animator> ();
		body.AddComponent<Rigidbody2D> ();
		var fighter = body.AddComponent<Animation_torsavia> ();
		fighter.box_body = Box (body, new Vector2 (0, 1), new Vector2 (1, 2), false);
		fighter.box_poing = Box (body, new Vector2 (facing, 1.5f), new Vector2 (1, 0.5f), true);
		fighter.hado_ofset = new Vector2 (facing, 0.5f);
		fighter.hado_vitesse *= facing;

		var bars = new GameObject (tag + " bars").AddComponent<life_barscript> ();
		bars.perso = fighter;
		bars.life_bar = Bar (x, 0);
		// Only the meter refills. At 0.1 times 0.1 s it gains 0.01 a frame.
		bars.hado_bar = Bar (x, 0.1f);
		fighter.life_bar = bars;

		// The template stays inactive, so Step and Fireballs skip it. The Hado tag lets two enemy
		// fireballs find each other.
		var ball = new GameObject (tag + " fireball") { tag = tag + "Hado" };
		ball.SetActive (false);
		ball.AddComponent<Rigidbody2D> ();
		Box (ball, new Vector2 (0, 0), new Vector2 (2.5f, 1), true);
		var boule = ball.AddComponent<Boule> ();
		boule.ann = ball.AddComponent<Animator> ();
		boule.tag_player_ennemis = enemy;
		boule.tag_hado_ennemis = enemy + "Hado";
		fighter.hado_boule_original = boule;
		return fighter;
	}

	static BoxCollider2D Box (GameObject owner, Vector2 center, Vector2 size, bool trigger) {
		var box = owner.AddComponent<BoxCollider2D> ();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static loaded_bar Bar (float x, float speedLoad) {
		var bar = new GameObject ("bar").AddComponent<loaded_bar> ();
		// The left end is fixed at x - 2 and the full length is 4. For x = -3, a full bar is
		// centred on -3 and a half bar on -4 with width 2.
		bar.anchorX = x - 2;
		bar.longeurX = 4;
		bar.maxX = 4;
		bar.value = 1;
		bar.speedLoad = speedLoad;
		return bar;
	}

	public static Boule[] Fireballs () {
		return GameObject.scene.Where (o => o.activeSelf).Select (o => o.GetComponent (typeof(Boule)) as Boule).Where (b => b != null).ToArray ();
	}

	public static void Step (string keys) {
		// Empty entries are dropped, so a blank line holds no keys. Names match KeyCode ignoring
		// case, so "space" is Space, and an unknown name throws.
		Input.SetKeys (keys.Split (' ', StringSplitOptions.RemoveEmptyEntries).Select (key => Enum.Parse<KeyCode> (key, true)));
		// This list is taken before Update. Objects switched on during Update neither move nor
		// collide until the next frame, and objects switched off still get this frame's motion.
		var live = GameObject.scene.Where (o => o.activeSelf).ToArray ();
		foreach (var o in live) {
			o.SendMessage ("Update");
		}

		foreach (var o in live) {
			var body = (Rigidbody2D)o.GetComponent (typeof(Rigidbody2D));
			if (body == null) {
				continue;
			}
			// Fireballs fly level. Every other body loses 9.81 × 0.1 = 0.981 of vertical speed
			// each frame.
			if (o.GetComponent (typeof(Boule)) == null) {
				body.velocity.y -= 9.81f * Time.deltaTime;
			}
			var pos = o.transform.position;
			pos.x += body.velocity.x * Time.deltaTime;
			pos.y += body.velocity.y * Time.deltaTime;
			// The floor is y = 0. Zeroing the fall speed stops gravity piling up while a body
			// stands.
			if (pos.y < 0) {
				pos.y = 0;
				body.velocity.y = 0;
			}
			o.transform.position = pos;
		}

		// Disabled boxes take no part; that is how a punch box is switched off.
		var boxes = live.SelectMany (o => o.GetComponents (typeof(BoxCollider2D))).Cast<BoxCollider2D> ().Where (box => box.enabled).ToArray ();
		foreach (var trigger in boxes.Where (box => box.isTrigger)) {
			// This is sent on every frame of overlap, not only the first, and only to the
			// trigger's own object. Boxes on the same object are skipped.
			foreach (var other in boxes.Where (box => box.gameObject != trigger.gameObject && Overlap (trigger, box))) {
				trigger.gameObject.SendMessage ("OnTriggerEnter2D", other);
			}
		}

		// The count is never reset, so it runs on across rebuilds.
		var line = (++frame).ToString ();
		foreach (var f in fighters) {
			line += string.Format (" | {0} {1:F2} {2:F2} {3} {4} {5:F2}", f.tag, f.transform.position.x, f.transform.position.y,
				f.animator.GetInteger ("animation"), f.life_bar.vie, f.life_bar.hado_bar.value);
		}
		foreach (var boule in Fireballs ()) {
			line += string.Format (" | fireball {0:F2} {1}", boule.transform.position.x, boule.ann.GetInteger ("ann"));
		}
		line += string.Format (" | Yaka {0:F2} {1} | hadoken {2}", yaka.transform.position.x, yaka.animator.GetInteger ("animation"),
			hadoken.animator.GetInteger ("animation"));
		Console.WriteLine (line);

		// The animation events, as the clips would send them.
		for (var i = 0; i < fighters.Length; i++) {
			var now = fighters [i].animator.GetInteger ("animation");
			// Events fire once per change, on the frame after the change is printed.
			if (now == shown [i]) {
				continue;
			}
			// Leaving the punch state ends the punch before the new state's event is sent.
			if (shown [i] == 5) {
				fighters [i].gameObject.SendMessage ("coup_de_poing_fini");
			}
			shown [i] = now;
			var clipEvent = now == 4 ? "lancer_hadoken" : now == 5 ? "coup_de_poing" : now == 6 ? "restart" : null;
			if (clipEvent != null) {
				fighters [i].gameObject.SendMessage (clipEvent);
			}
			// A restart replaces the fighters, so finishing the loop or the fireball sweep would
			// act on the rebuilt scene.
			if (now == 6) {
				return;
			}
		}
		// A nonzero ann marks a fireball that has struck; it is removed one frame later.
		foreach (var boule in Fireballs ().Where (b => b.ann.GetInteger ("ann") != 0)) {
			boule.gameObject.SendMessage ("Destroy_me");
		}
	}

	static bool Overlap (BoxCollider2D a, BoxCollider2D b) {
		Vector3 pa = a.transform.position, pb = b.transform.position;
		// The comparison is strict, so boxes that only touch do not overlap. Only position, center
		// and size count; scale and rotation play no part.
		return Math.Abs (pa.x + a.center.x - pb.x - b.center.x) < (a.size.x + b.size.x) / 2
			&& Math.Abs (pa.y + a.center.y - pb.y - b.center.y) < (a.size.y + b.size.y) / 2;
	}
}
