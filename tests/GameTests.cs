/*
 * Checks the game's own rules: Vege's Bezier maths, the ranking table, a full timed round from the
 * ready animation to the Result level, the diver's dive and oxygen cycle, and what bubbles, gold
 * and sharks do on contact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : World {

	[Fact]
	public void VegeEvaluatesTheBezierInBernsteinFormClamped() {
		// With points 0, 1, 2 at t=0.5 the Bernstein weights are 0.25, 0.5, 0.25, giving
		// 0+0.5+0.5=1; with 0, 1, 1 it is 0+0.5+0.25=0.75; t=2 is clamped to 1, the last point.
		Assert.Equal(1f, Vege.Evalute(0.5f, 0f, 1f, 2f), 4);
		Assert.Equal(0.75f, Vege.Evalute(0.5f, 0f, 1f, 1f), 4);
		Assert.Equal(1f, Vege.Evalute(2f, 0f, 1f), 4);
		Assert.Equal(6f, Vege.Combination(4f, 2f));
		Assert.Equal(120f, Vege.Fact(5f));
		Assert.Equal(1f, Vege.Fact(0f));
	}

	[Fact]
	public void RankingPutsAScoreAtItsRankAndMovesTheLowerDown() {
		// AddScore returns the rank taken: 5 goes first, 9 pushes it down, 7 lands between; empty
		// slots read 0, and a score of 0 returns MAX_RANKINGS, not ranked, leaving 5 in place.
		Assert.Equal(0, RankingManager.AddScore(5f));
		Assert.Equal(0, RankingManager.AddScore(9f));
		Assert.Equal(1, RankingManager.AddScore(7f));
		Assert.Equal(new float[] { 9f, 7f, 5f, 0f }, Enumerable.Range(0, 4).Select(RankingManager.GetScore));
		Assert.Equal(1, RankingManager.GetLastRank());
		Assert.Equal(RankingManager.MAX_RANKINGS, RankingManager.AddScore(0f));
		Assert.Equal(5f, RankingManager.GetScore(2));
		RankingManager.ResetLastRank();
		Assert.Equal(-1, RankingManager.GetLastRank());
	}

	[Fact]
	public void TheRoundRunsFromReadyToTheResultLevel() {
		DiverController diver=DiveLevel.Build();
		GameController game=(GameController)Object.FindObjectOfType(typeof(GameController));
		game.limit=3f;
		Frames(1);
		// The built level fixes how many of each kind spawn, and each must lie inside the box
		// center ± size/2.
		Assert.Equal(new[] { 4, 8, 2 }, new[] { typeof(Bubble), typeof(Gold), typeof(Shark) }.Select(t => Object.FindObjectsOfType(t).Length));
		foreach(Component spawned in Object.FindObjectsOfType(typeof(Bubble)).Concat(Object.FindObjectsOfType(typeof(Gold))).Concat(Object.FindObjectsOfType(typeof(Shark)))) {
			for(int i=0; i<3; i++) {
				Assert.InRange(spawned.transform.position[i], game.center[i]-game.size[i]/2f, game.center[i]+game.size[i]/2f);
			}
		}
		// The diver stays disabled while the ready animation plays; a few frames after it ends the
		// start animation runs and control is on.
		while(Time.time<game.readyAnimation.length) {
			Assert.True(game.animation.IsPlaying(game.readyAnimation.name));
			Assert.False(diver.enabled);
			Frames(1);
		}
		Frames(3);
		Assert.True(diver.enabled);
		Assert.True(game.animation.IsPlaying(game.startAnimation.name));
		diver.correct=4;
		// spendTime must stop exactly at limit and stay there with the diver disabled; correct=4
		// becomes the score, ranked first once Result loads after a fully opaque screen.
		RunUntil(() => game.spendTime>=game.limit);
		Assert.Equal(game.limit, game.spendTime);
		Frames(10);
		Assert.Equal(game.limit, game.spendTime);
		Assert.False(diver.enabled);
		bool screen=false;
		RunUntil(() => {
			screen|=GUI.drawn.Any(d => d.color.a==1f);
			return Application.loadedLevelName=="Result";
		});
		Assert.True(screen);
		Assert.Equal(4f, RankingManager.GetScore(0));
		Assert.Equal(0, RankingManager.GetLastRank());
	}

	[Fact]
	public void TheDiverDivesRunsOutOfOxygenRisesAndFloatsAgain() {
		DiveLevel.Water();
		DiverController diver=DiveLevel.Diver();
		diver.minAngle=-30f;
		diver.maxAngle=150f;
		Frames(1);
		Assert.Equal(State.Floating, diver.state);
		// Vertical 1 tilts the diver to minAngle -30, so up becomes (0, cos 30°, -sin 30°);
		// Vertical -1 tilts it to maxAngle 150, giving (0, -0.866, 0.5).
		Host.axes["Vertical"]=1f;
		Frames(50);
		Near(new Vector3(0f, 0.866f, -0.5f), diver.transform.TransformDirection(Vector3.up));
		Host.axes["Vertical"]=-1f;
		Frames(200);
		Near(new Vector3(0f, -0.866f, 0.5f), diver.transform.TransformDirection(Vector3.up));
		Host.keys.Add(diver.forward);
		// While forward is held speed never passes maxSpeed; oxygen is 3 on diving, first drops
		// after one clock, and at 0 the diver returns, rises, floats and is refilled to maxOxygen.
		RunUntil(() => {
			Assert.True(diver.rigidbody.velocity.magnitude<=diver.maxSpeed+1e-4f);
			return diver.state==State.Diving;
		});
		Assert.Equal(3f, diver.oxygen);
		float left=Time.time;
		RunUntil(() => diver.oxygen<3f);
		Assert.InRange(Time.time-left, diver.clock, diver.clock+0.05f);
		RunUntil(() => diver.state==State.Returning);
		Assert.Equal(0f, diver.oxygen);
		Host.keys.Clear();
		RunUntil(() => diver.rigidbody.velocity.y>0f);
		RunUntil(() => diver.state==State.Floating);
		Assert.Equal(diver.maxOxygen, diver.oxygen);
	}

	[Fact]
	public void ABubbleRefillsTheDiverUpToMaxOxygen() {
		DiverController diver=DiveLevel.Diver();
		diver.oxygen=2f;
		Bubble bubble=new GameObject("Bubble").AddComponent<Bubble>();
		bubble.collider.isTrigger=true;
		bubble.plus=2;
		bubble.effect=Host.Prefab("Effect");
		bubble.effect.AddComponent<TimeLimiter>().living=1f;
		bubble.transform.position=new Vector3(5f, 0f, 0f);
		// The rock overlaps the bubble but is not the diver, so the bubble stays and no effect
		// spawns; on the diver, 2 plus 2 ends at 3, the bubble goes and the effect appears at the
		// diver.
		Body("Rock", bubble.transform.position);
		Frames(1);
		Assert.Same(bubble, Object.FindObjectOfType(typeof(Bubble)));
		Assert.Null(Object.FindObjectOfType(typeof(TimeLimiter)));
		bubble.transform.position=diver.transform.position;
		Frames(1);
		Assert.Equal(3f, diver.oxygen);
		Assert.Null(Object.FindObjectOfType(typeof(Bubble)));
		Near(diver.transform.position, ((TimeLimiter)Object.FindObjectOfType(typeof(TimeLimiter))).transform.position);
	}

	[Fact]
	public void GoldIsGatheredAndASharkTakesOxygen() {
		DiverController diver=DiveLevel.Diver();
		Gold gold=new GameObject("Gold").AddComponent<Gold>();
		Shark shark=new GameObject("Shark").AddComponent<Shark>();
		// The gold overlaps the diver from the start, so correct becomes 1 and the gold goes; the
		// shark, once the diver is moved onto it, leaves 1 oxygen and stays.
		gold.collider.isTrigger=shark.collider.isTrigger=true;
		shark.minus=2;
		shark.transform.position=new Vector3(5f, 0f, 0f);
		Frames(1);
		Assert.Equal(1, diver.correct);
		Assert.Null(Object.FindObjectOfType(typeof(Gold)));
		diver.transform.position=shark.transform.position;
		Frames(1);
		Assert.Equal(1f, diver.oxygen);
		Assert.Same(shark, Object.FindObjectOfType(typeof(Shark)));
	}
}
