/*
 * Drives single gameplay components through the Host frame loop and checks their timing, motion
 * and messages from outside. Each test builds a few objects, advances frames or runs until a
 * condition holds, then asserts on transforms, drawn GUI and gizmos, found objects, or the message
 * names that a Recorder on the same object collected. Time is game time advanced by Host.Frame, so
 * expected ranges allow about a frame of overshoot. Levels are registered in Host.levels before
 * they are loaded.
 */
using UnityEngine;
using Xunit;

public class ComponentTests : World {

	[Fact]
	public void TheLoaderFadesInHoldsLoadsAndFadesOutOverTheScreen() {
		LevelLoaderCustom loader=DiveLevel.Loader();
		loader.units[0].weight=0;
		// The "Next" level builds a second loader, so the last check can show that only the
		// original loader survives the load.
		Host.levels["Next"]=() => DiveLevel.Loader();
		Frames(1);
		loader.StartCoroutine(loader.LoadLevel("Next"));
		// All timings are measured from start; full and loaded stay zero until their event is
		// first seen, so each keeps the first time only.
		float start=Time.time, full=0f, loaded=0f, last=0f, half=0f;
		while(Time.time-start<5f) {
			Frames(1);
			foreach((Rect position, Texture image, Color color, int depth) d in GUI.drawn) {
				Assert.Equal("Loading B", d.image.name);
				Assert.Equal(new Rect(0f, 0f, Screen.width, Screen.height), d.position);
				Assert.Equal(loader.depth, d.depth);
				// Keeps the alpha of the last draw before half a second, which the check below
				// expects between 0.4 and 0.5.
				half=Time.time-start<0.5f ? d.color.a : half;
				full=d.color.a==1f&&full==0f ? Time.time-start : full;
				last=Time.time-start;
			}
			loaded=loaded==0f&&Application.loadedLevelName=="Next" ? Time.time-start : loaded;
		}
		Assert.InRange(half, 0.4f, 0.5f);
		// Read together: the screen reaches full opacity after switchingTime, the level switches
		// spend seconds later, and the last draw comes switchingTime after that, each within a
		// frame or two.
		Assert.InRange(full, loader.switchingTime, loader.switchingTime+0.1f);
		Assert.InRange(loaded-full, loader.spend, loader.spend+0.05f);
		Assert.InRange(last-loaded, loader.switchingTime-0.05f, loader.switchingTime);
		Assert.Equal(new[] { loader }, Object.FindObjectsOfType(typeof(LevelLoaderCustom)));
	}

	[Fact]
	public void AfterALoadTheNewObjectOfTheKeptTagGoes() {
		UniqueObject kept=new GameObject("Kept").AddComponent<UniqueObject>();
		UniqueObject other=null;
		// New has the same default tag as Kept, and Other is tagged Player, so after the load only
		// New is expected to be gone.
		Host.levels["Next"]=() => {
			new GameObject("New").AddComponent<UniqueObject>();
			other=new GameObject("Other").AddComponent<UniqueObject>();
			other.tag="Player";
		};
		Frames(1);
		Application.LoadLevel("Next");
		Frames(2);
		Assert.Equal(new[] { kept, other }, Object.FindObjectsOfType(typeof(UniqueObject)));
	}

	[Fact]
	public void HealthIsHeldInRangeAndTellsOfItsChangesAndDeath() {
		HealthManager life=new GameObject("Life").AddComponent<HealthManager>();
		Recorder recorder=life.gameObject.AddComponent<Recorder>();
		life.maxHealth=10;
		// 15 is above maxHealth 10 and -3 is below zero; the recorder expects the clamped values
		// 10 and 0 to be reported, then Die once health is 0.
		life.health=15;
		Assert.True(life.isLive);
		life.health=-3;
		Assert.False(life.isLive);
		Assert.Equal(new[] { "OnHealthChanged 10", "OnHealthChanged 0", "Die" }, recorder.got);
	}

	[Fact]
	public void TheTimeLimiterGrowsThenDestroysItsObject() {
		TimeLimiter limiter=new GameObject("Effect").AddComponent<TimeLimiter>();
		limiter.living=1f;
		Frames(1);
		float start=Time.time;
		// Twenty-five frames must be half of a one-second life, as GetPercent returns 0.5; the
		// object must then go within 0.05 s after living has passed.
		Frames(25);
		Assert.Equal(0.5f, limiter.GetPercent(), 3);
		RunUntil(() => Object.FindObjectOfType(typeof(TimeLimiter))==null);
		Assert.InRange(Time.time-start, limiter.living, limiter.living+0.05f);
	}

	[Fact]
	public void ObjectControllMovesSpinsAndZoomsToTheTarget() {
		ObjectControll controll=new GameObject("Box").AddComponent<ObjectControll>();
		Recorder recorder=controll.gameObject.AddComponent<Recorder>();
		Frames(1);
		// The three commands run together, each over one second, so after 25 frames the move is
		// halfway at x=1; every start message comes before any finish message.
		controll.Move(new ControllCommand(new Vector3(2f, 0f, 0f), 1f));
		controll.Spin(new ControllCommand(new Vector3(0f, 90f, 0f), 1f));
		controll.Zoom(new ControllCommand(new Vector3(3f, 3f, 3f), 1f));
		Assert.True(controll.moveProcessing&&controll.spinProcessing&&controll.zoomProcessing);
		Frames(25);
		Near(new Vector3(1f, 0f, 0f), controll.transform.position);
		RunUntil(() => !controll.moveProcessing&&!controll.spinProcessing&&!controll.zoomProcessing);
		Assert.InRange(Time.time, 1f, 1.1f);
		Near(new Vector3(2f, 0f, 0f), controll.transform.position);
		Near(new Vector3(0f, 90f, 0f), controll.transform.eulerAngles);
		Near(new Vector3(3f, 3f, 3f), controll.transform.localScale);
		Assert.Equal(new[] { "OnMove", "OnSpin", "OnZoom", "OnMoved", "OnSpined", "OnZoomed" }, recorder.got);
		// A second command waits until the first has finished.
		float start=Time.time;
		// A second Move, Spin or Zoom given while one of its kind runs waits: after 25 frames the
		// first is halfway (x from 2 to 4 gives 3, 90° to 0° gives 45, scale 3 to 5 gives 4), and
		// both finish about two seconds after start.
		controll.Move(new ControllCommand(new Vector3(4f, 0f, 0f), 1f));
		controll.Move(new ControllCommand(new Vector3(4f, 2f, 0f), 1f));
		controll.Spin(new ControllCommand(new Vector3(0f, 0f, 0f), 1f));
		controll.Spin(new ControllCommand(new Vector3(0f, 90f, 0f), 1f));
		controll.Zoom(new ControllCommand(new Vector3(5f, 5f, 5f), 1f));
		controll.Zoom(new ControllCommand(new Vector3(1f, 1f, 1f), 1f));
		Frames(25);
		Near(new Vector3(3f, 0f, 0f), controll.transform.position);
		Near(new Vector3(0f, 45f, 0f), controll.transform.eulerAngles);
		Near(new Vector3(4f, 4f, 4f), controll.transform.localScale);
		RunUntil(() => !controll.moveProcessing&&!controll.spinProcessing&&!controll.zoomProcessing);
		Assert.InRange(Time.time-start, 2f, 2.2f);
		Near(new Vector3(4f, 2f, 0f), controll.transform.position);
		Near(new Vector3(0f, 90f, 0f), controll.transform.eulerAngles);
		Near(new Vector3(1f, 1f, 1f), controll.transform.localScale);
	}

	static LineRenderer Line(Vector3 position, Vector3 scale, bool useWorldSpace) {
		// The end point starts one unit forward in the line's own space, so a line whose ray hits
		// nothing keeps it.
		LineRenderer line=new GameObject("Line").AddComponent<LineClamp>().GetComponent<LineRenderer>();
		line.transform.position=position;
		line.transform.localScale=scale;
		line.useWorldSpace=useWorldSpace;
		line.SetPosition(1, Vector3.forward);
		return line;
	}

	[Fact]
	public void LineClampEndsTheLineAtTheRaysHit() {
		// The expected hits put the wall's near face at z=9.5, half a unit before its centre at
		// 10.
		new GameObject("Wall").AddComponent<Collider>().transform.position=new Vector3(0f, 0f, 10f);
		LineRenderer world=Line(new Vector3(0f, 0f, 1f), new Vector3(1f, 1f, 1f), true);
		LineRenderer local=Line(new Vector3(0f, 0f, 5f), new Vector3(2f, 2f, 2f), false);
		LineRenderer miss=Line(new Vector3(0f, 5f, 0f), new Vector3(1f, 1f, 1f), true);
		Frames(1);
		// The world-space line ends at the hit itself; the local line at z=5 with scale 2 expects
		// (9.5-5)/2=2.25, the hit taken into its own space; the line at y=5 passes above the wall
		// and keeps its end.
		Near(new Vector3(0f, 0f, 9.5f), world.positions[1]);
		Near(new Vector3(0f, 0f, 2.25f), local.positions[1]);
		Near(Vector3.forward, miss.positions[1]);
	}

	[Fact]
	public void LineEffectSpawnsAtTheHitTurnedByTheLine() {
		new GameObject("Wall").AddComponent<Collider>().transform.position=new Vector3(0f, 0f, 10f);
		LineEffect line=new GameObject("Laser").AddComponent<LineEffect>();
		// Turning the laser about z keeps its forward ray on +z, so the spark sits on the same
		// face at 9.5, and its z angle of 120 is the line's 30 added to the prefab's 90.
		line.transform.rotation=Quaternion.Euler(0f, 0f, 30f);
		line.effect=Host.Prefab("Spark");
		line.effect.transform.rotation=Quaternion.Euler(0f, 0f, 90f);
		line.effect.AddComponent<TimeLimiter>().living=10f;
		Frames(1);
		Transform spark=((TimeLimiter)Object.FindObjectOfType(typeof(TimeLimiter))).transform;
		Near(new Vector3(0f, 0f, 9.5f), spark.position);
		Near(new Vector3(0f, 0f, 120f), spark.eulerAngles);
	}

	[Fact]
	public void LineFadeFollowsItsCurve() {
		LineFade fade=new GameObject("Laser").AddComponent<LineFade>();
		// Alpha follows the curve over one second: 1 at the start, 0.5 after 25 frames, and 0
		// after 75, past the curve's end.
		fade.curve=new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
		Frames(1);
		LineRenderer line=fade.GetComponent<LineRenderer>();
		Assert.Equal(1f, line.material.color.a, 3);
		Frames(25);
		Assert.Equal(0.5f, line.material.color.a, 3);
		Frames(50);
		Assert.Equal(0f, line.material.color.a, 3);
	}

	[Fact]
	public void LinearMovmentFollowsTheTargetAlongTheAxisKeepingItsOffset() {
		Transform target=new GameObject("Target").transform;
		LinearMovment follower=new GameObject("Follower").AddComponent<LinearMovment>();
		follower.target=target;
		// Only the target's y motion is followed: its x move of 3 is ignored and the follower
		// keeps its y offset of 1, so target y=4 gives 5; the axis length of 2 does not scale the
		// motion.
		follower.axis=new Vector3(0f, 2f, 0f);
		follower.transform.position=new Vector3(5f, 1f, 0f);
		Frames(1);
		target.position=new Vector3(3f, 2f, 0f);
		Frames(1);
		target.position=new Vector3(3f, 4f, 0f);
		Frames(2);
		Near(new Vector3(5f, 5f, 0f), follower.transform.position);
	}

	[Fact]
	public void LinearRotationTurnsAboutTheAxisOnly() {
		LinearRotation turner=new GameObject("Turret").AddComponent<LinearRotation>();
		turner.target=new GameObject("Target").transform;
		// Turning about up only drops the target's height of 5, so forward points straight along
		// +x.
		turner.target.position=new Vector3(10f, 5f, 0f);
		turner.axis=Vector3.up;
		Frames(1);
		Near(new Vector3(1f, 0f, 0f), turner.transform.TransformDirection(Vector3.forward));
	}

	[Fact]
	public void PlaneMovementFollowsWithinThePlane() {
		PlaneMovement follower=new GameObject("Shadow").AddComponent<PlaneMovement>();
		follower.target=new GameObject("Target").transform;
		follower.target.position=new Vector3(3f, 7f, 2f);
		// With axis up the follower takes the target's x and z but keeps its own y of 1.
		follower.axis=Vector3.up;
		follower.transform.position=new Vector3(0f, 1f, 0f);
		Frames(1);
		Near(new Vector3(3f, 1f, 2f), follower.transform.position);
	}

	[Fact]
	public void NetworkBehaviourSendsServerAndOwnerMessages() {
		GameObject peer=new GameObject("Peer");
		peer.AddComponent<NetworkBehaviour>();
		// The ball starts 5 units off on x and touches the peer's trigger only after it is moved
		// onto it. Before InitializeServer only Mine messages arrive; after it each event brings
		// OnServer then OnMine, and the trigger entry comes before that frame's Update.
		peer.AddComponent<Collider>().isTrigger=true;
		Recorder recorder=peer.AddComponent<Recorder>();
		GameObject ball=Body("Ball", new Vector3(5f, 0f, 0f));
		Frames(1);
		Assert.Equal(new[] { "UpdateOnMine" }, recorder.got);
		recorder.got.Clear();
		Network.InitializeServer(4, 25000, false);
		ball.transform.position=peer.transform.position;
		Frames(1);
		peer.SendMessage("OnMouseDown");
		Assert.Equal(new[] { "OnTriggerEnterOnServer Ball", "OnTriggerEnterOnMine Ball", "UpdateOnServer", "UpdateOnMine", "OnMouseDownOnServer", "OnMouseDownOnMine" }, recorder.got);
	}

	[Fact]
	public void ReplacementOnDestroyPutsNextInItsPlace() {
		ReplacementOnDestroy ship=new GameObject("Ship").AddComponent<ReplacementOnDestroy>();
		ship.next=Host.Prefab("Wreck");
		ship.next.AddComponent<TimeLimiter>().living=10f;
		ship.transform.position=new Vector3(1f, 2f, 3f);
		ship.transform.rotation=Quaternion.Euler(0f, 90f, 0f);
		ship.transform.localScale=new Vector3(2f, 2f, 2f);
		// Of the ship with a next prefab, one object without next, and one told OnApplicationQuit
		// first, only the ship is replaced; the single TimeLimiter found also shows the prefab
		// itself is not counted among found objects.
		Object.Destroy(ship.gameObject);
		Object.Destroy(new GameObject("Empty").AddComponent<ReplacementOnDestroy>().gameObject);
		ReplacementOnDestroy quitting=new GameObject("Quitting").AddComponent<ReplacementOnDestroy>();
		quitting.next=ship.next;
		quitting.SendMessage("OnApplicationQuit");
		Object.Destroy(quitting.gameObject);
		Frames(1);
		Assert.Empty(Object.FindObjectsOfType(typeof(ReplacementOnDestroy)));
		Transform wreck=((TimeLimiter)Assert.Single(Object.FindObjectsOfType(typeof(TimeLimiter)))).transform;
		// The wreck takes the ship's position, rotation and scale.
		Near(ship.transform.position, wreck.position);
		Near(ship.transform.eulerAngles, wreck.eulerAngles);
		Near(ship.transform.localScale, wreck.localScale);
		// What a level load destroys is not replaced in the new level.
		new GameObject("Docked").AddComponent<ReplacementOnDestroy>().next=ship.next;
		Host.levels["Next"]=() => { };
		Application.LoadLevel("Next");
		Frames(1);
		Assert.Empty(Object.FindObjectsOfType(typeof(TimeLimiter)));
	}

	[Fact]
	public void TheSpawnBoxGizmoIsAGreenWireBox() {
		GameController game=new GameObject("Game").AddComponent<GameController>();
		game.center=new Vector3(1f, 2f, 3f);
		game.size=new Vector3(4f, 5f, 6f);
		game.SendMessage("OnDrawGizmosSelected");
		// Selecting the controller draws exactly one gizmo: the box of center and size, in green.
		Assert.Equal((game.center, game.size, Color.green), Assert.Single(Gizmos.drawn));
	}
}
