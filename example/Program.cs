using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part on the stand-in: builds the dive level, feeds one round's input frame
/// by frame until the Result level has loaded and the fade-out has ended, and prints the round.
/// </summary>
public static class Program {

	/// <summary>
	/// The length of one frame.
	/// </summary>
	public const float frame=0.02f;

	public static void Main() {
		DiverController diver=DiveLevel.Build();
		while(Application.loadedLevelName!="Result"||GUI.drawn.Count>0) {
			Steer(diver);
			Host.Frame(frame);
			if(Time.frameCount%50==0) {
				Print(diver);
			}
		}
		Console.WriteLine("rank of this round: {0}", RankingManager.GetLastRank());
		for(int i=0; i<RankingManager.MAX_RANKINGS; i++) {
			Console.WriteLine("{0,2}. {1}", i+1, RankingManager.GetScore(i));
		}
	}

	/// <summary>
	/// The player: tilts down, holds the forward key while pointing down, and lets go while rising.
	/// </summary>
	static void Steer(DiverController diver) {
		Host.axes["Vertical"]=-1f;
		if(diver.transform.TransformDirection(Vector3.up).y<-0.9f&&diver.state!=State.Returning) {
			Host.keys.Add(diver.forward);
		}else {
			Host.keys.Remove(diver.forward);
		}
	}

	static void Print(DiverController diver) {
		string line=string.Format("{0,5:F1}s", Time.time);
		if(Application.loadedLevelName==null) {
			line+=string.Format("  {0,-9} oxygen {1}  gold {2}  depth {3:F1}", diver.state, diver.oxygen, diver.correct, 0f-diver.transform.position.y);
		}else {
			line+="  level "+Application.loadedLevelName;
		}
		foreach((Rect position, Texture image, Color color, int depth) drawn in GUI.drawn) {
			line+=string.Format("  loading screen {0} alpha {1:F2}", drawn.image.name, drawn.color.a);
		}
		Console.WriteLine(line);
	}
}

/// <summary>
/// The dive level, as the editor's scene would hold it.
/// </summary>
public static class DiveLevel {

	/// <summary>
	/// Builds the whole level, and gives the builder of the Result level.
	/// </summary>
	public static DiverController Build() {
		Host.levels["Result"]=() => Loader();
		Water();
		DiverController diver=Diver();
		GameController game=new GameObject("GameController").AddComponent<GameController>();
		game.readyAnimation=Clip("ready", 2f);
		game.startAnimation=Clip("start", 1f);
		game.endAnimation=Clip("end", 1f);
		game.limit=40f;
		game.center=new Vector3(0f, -9f, 0f);
		game.size=new Vector3(2f, 10f, 2f);
		game.bubbleCount=4;
		game.goldCount=8;
		game.sharkCount=2;
		game.bubble=Prefab<Bubble>("Bubble");
		game.bubble.plus=2;
		game.bubble.effect=Host.Prefab("BubbleEffect");
		game.bubble.effect.AddComponent<TimeLimiter>().living=0.5f;
		game.gold=Prefab<Gold>("Gold");
		game.shark=Prefab<Shark>("Shark");
		game.shark.minus=1;
		Loader();
		return diver;
	}

	/// <summary>
	/// A wide flat box on the Water layer, at the surface.
	/// </summary>
	public static GameObject Water() {
		GameObject water=new GameObject("Water");
		water.layer=LayerMask.NameToLayer("Water");
		water.AddComponent<Collider>();
		water.transform.localScale=new Vector3(100f, 2f, 100f);
		return water;
	}

	/// <summary>
	/// The diver, floating in the water.
	/// </summary>
	public static DiverController Diver() {
		DiverController diver=new GameObject("Diver").AddComponent<DiverController>();
		diver.floatAnimation=Clip("float", 1f);
		diver.swimAnimation=Clip("swim", 1f);
		diver.returnAnimation=Clip("return", 1f);
		diver.resetAnimation=Clip("reset", 1f);
		diver.maxOxygen=diver.oxygen=3f;
		diver.clock=1;
		diver.minAngle=0f;
		diver.maxAngle=180f;
		diver.maxSpeed=5f;
		diver.accell=10f;
		diver.returnAccell=10f;
		diver.registance=1f;
		return diver;
	}

	/// <summary>
	/// A loader of two blank textures, as every level holds one.
	/// </summary>
	public static LevelLoaderCustom Loader() {
		LevelLoaderCustom loader=new GameObject("Loader").AddComponent<LevelLoaderCustom>();
		loader.units=new LevelLoaderCustom.Unit[] { Unit("Loading A", 1), Unit("Loading B", 3) };
		loader.switchingTime=1f;
		loader.spend=1f;
		loader.depth=-10;
		return loader;
	}

	static LevelLoaderCustom.Unit Unit(string name, int weight) {
		LevelLoaderCustom.Unit unit=new LevelLoaderCustom.Unit();
		unit.texture=new Texture { name=name };
		unit.weight=weight;
		return unit;
	}

	static T Prefab<T>(string name) where T : Component {
		T prefab=Host.Prefab(name).AddComponent<T>();
		prefab.collider.isTrigger=true;
		return prefab;
	}

	static AnimationClip Clip(string name, float length) {
		return new AnimationClip { name=name, length=length };
	}
}
