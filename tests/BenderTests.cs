/*
 * Tests for the bender mechanics on level 1. Each test loads the level through the Play base and
 * drives the game in one of two ways: text commands passed to Do, or EasyTouch touches followed by
 * Host.Run for a given game time. It then checks the ball's Rigidbody2D and collider, the bender
 * slots on the ball's ConnectionReceiver, and the sound lines that Do returns. The helpers at the
 * top give the ball-to-bender offset, so that the sign of Dot shows whether the velocity points
 * toward a bender or away from it.
 */
using UnityEngine;
using Xunit;

public class BenderTests : Play
{
	static ConnectionReceiver Receiver => Get<ConnectionReceiver>("Ball");
	/// <summary>
	/// The offset runs from the ball to the named bender, so Dot(velocity, offset) is positive
	/// while the ball moves toward that bender and negative while it moves away.
	/// </summary>
	static Vector2 ToBender(string bender) => (Vector2)Find(bender).transform.position - BallAt;
	static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

	[Fact]
	public void MomentumCatchesSwapsSidesAndReleasesWithTheKeptVelocity()
	{
		Level(1);
		HitWall();
		Do("enter MomentumBender/Range");
		Assert.IsType<MomentumBender>(Receiver.baseBender);
		// The x velocity is recorded before the catch, because the catch sets the velocity to zero
		// and the release must give back this value mirrored.
		float keptX = Body.velocity.x;
		Assert.True(keptX < 0);

		// The speed cap may trim the velocity in the catching frame.
		EasyTouch.Touch(0, true);
		Host.Run(Engine.step);
		Assert.Equal(Vector2.zero, Body.velocity);
		Assert.Equal(0f, Body.gravityScale);
		Assert.True(Find("Ball").collider2D.isTrigger);
		Assert.NotNull(Find("MomentumBender/Ray"));
		Assert.NotNull(Find("MomentumBender/ActivationGlow"));

		float x = BallAt.x;
		Do("touch 1 down");
		// Touch 1 mirrors the ball across x = 5, so a ball at x = 3 ends up at x = 7.
		Assert.Equal(10 - x, BallAt.x, 3);

		EasyTouch.Touch(0, false);
		Host.Run(Engine.step);
		// On release the kept velocity comes back with its x sign flipped, within a tolerance of
		// 0.05.
		Assert.Equal(-keptX, Body.velocity.x, 0.05f);
		Assert.Equal(1f, Body.gravityScale);
		Assert.False(Find("Ball").collider2D.isTrigger);
		Assert.Null(Find("MomentumBender/Ray"));
	}

	[Fact]
	public void PushPullPullsPushesAndSevers()
	{
		Level(1);
		Do("enter Push_PullBender/Range", "touch 0 down");
		// While touch 0 is held the ball is pulled at speed 5 toward the bender; holding touch 1
		// pushes it away instead, and letting touch 1 go pulls it again.
		Assert.Equal(5f, Body.velocity.magnitude, 3);
		Assert.True(Dot(Body.velocity, ToBender("Push_PullBender")) > 0);
		Do("touch 1 down");
		Assert.True(Dot(Body.velocity, ToBender("Push_PullBender")) < 0);
		Do("touch 1 up");
		Assert.True(Dot(Body.velocity, ToBender("Push_PullBender")) > 0);

		Do("touch 0 up");
		// Letting go of touch 0 severs the link, and the ball's gravity returns to 1.
		Assert.False(Receiver.stillAttached);
		Assert.Equal(1f, Body.gravityScale);
		Assert.Null(Find("Push_PullBender/Ray"));
	}

	/// <summary>Opens level 1 and hangs the falling ball on the swing bender.</summary>
	void HangOnSwing()
	{
		Level(1);
		Do("enter SwingBender/Range");
		EasyTouch.Touch(0, true);
		Host.Run(Engine.step);
	}

	[Fact]
	public void SwingHangsFlingsOnceWithinTheCoolDownAndDetaches()
	{
		HangOnSwing();
		SpringJoint2D joint = Get<SpringJoint2D>("SwingBender");
		Assert.Same(Body, joint.connectedBody);
		// The spring length is the ball's distance from the bender at the moment it is caught.
		Assert.Equal(Vector2.Distance(BallAt, Find("SwingBender").transform.position), joint.distance, 3);

		Assert.Contains("shown: sound SwingBenderAlternative", Do("touch 1 down"));
		// A second fling inside the cool down plays no sound, which shows that it was not applied.
		Assert.DoesNotContain("SwingBenderAlternative", Do("touch 1 down"));
		Assert.Contains("shown: sound SwingBenderSever", Do("touch 0 up"));
		Assert.Null(joint.connectedBody);
	}

	[Fact]
	public void DirectionalPushesOncePerEntryAlongItsAngle()
	{
		Level(1);
		Do("enter DirectionalBender");
		// One entry adds -500 times one step to the x velocity, and a later stay event adds
		// nothing more.
		Assert.Equal(-500f * Engine.step, Body.velocity.x, 3);
		Do("stay DirectionalBender");
		Assert.Equal(-500f * Engine.step, Body.velocity.x, 3);
	}

	[Fact]
	public void ASecondBenderTakesOverOnReleaseOrWallHitAndLetsGoOnExit()
	{
		Level(1);
		// While the ball is held by one bender, entering the range of another fills the secondary
		// slot.
		Do("enter MomentumBender/Range", "touch 0 down", "enter Push_PullBender/Range");
		Assert.IsType<Push_PullBender>(Receiver.secondaryBender);
		Do("touch 0 up");
		Assert.IsType<Push_PullBender>(Receiver.baseBender);
		Assert.Null(Receiver.secondaryBender);

		Do("touch 0 down", "enter SwingBender/Range");
		// A wall hit also hands the ball over, so the secondary bender becomes the base bender.
		HitWall();
		Assert.IsType<SwingBender>(Receiver.baseBender);

		Do("touch 0 down", "enter MomentumBender/Range");
		Assert.IsType<MomentumBender>(Receiver.secondaryBender);
		Do("exit MomentumBender/Range");
		Assert.Null(Receiver.secondaryBender);
		Assert.False(Get<MomentumBender>("MomentumBender").activated);
	}

	[Fact]
	public void HeldBallKeepsItsBenderWhenReenteringItsOwnRangeOrReleasedWithNoSecond()
	{
		Level(1);
		// Re-entering the range of the bender that already holds the ball does not make it
		// secondary, so the release keeps it active as the base bender.
		Do("enter MomentumBender/Range", "touch 0 down", "enter MomentumBender/Range");
		Assert.Null(Receiver.secondaryBender);
		Do("touch 0 up");
		Assert.IsType<MomentumBender>(Receiver.baseBender);
		Assert.True(Receiver.baseBender.activated);
	}

	[Fact]
	public void SwingFlingFollowsTheMotionPastTheLeftHorizontalAndAcrossTheWrap()
	{
		HangOnSwing();
		Vector2 bender = Find("SwingBender").transform.position;

		// Falling past the left horizontal (angle 179.6 to 180.6): pushed on downward.
		Find("Ball").transform.position = bender + new Vector2(-3, 0.07f);
		Body.velocity = new Vector2(0, -3);
		EasyTouch.Touch(1, true);
		Host.Run(3 * Engine.step);
		Assert.True(Body.velocity.y < -10, Body.velocity.ToString());

		// Rising past the right horizontal (angle 359.6 to 0.6): pushed on upward.
		Host.Run(1.1f);
		Find("Ball").transform.position = bender + new Vector2(3, -0.07f);
		Body.velocity = new Vector2(0, 3);
		// Gravity is switched off here so that it cannot pull down the upward speed being checked.
		Body.gravityScale = 0;
		EasyTouch.Touch(1, true);
		Host.Run(3 * Engine.step);
		Assert.True(Body.velocity.y > 10, Body.velocity.ToString());
	}
}
