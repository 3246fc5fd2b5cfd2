/*
 * Builds fork, reset, plate, bridge, joint and body scripts through Host and checks their numbers
 * after steps, messages or hits. The fork tests step ForkBothControllerCS with an axis of +1 or
 * −1. Outer ForkLockCS triggers and collision contacts decide whether a +1 step goes through.
 */
using UnityEngine;
using Xunit;

public class VehicleTests
{
	[Fact]
	public void ForkWidthFollowsTheAxis()
	{
		ForkBothControllerCS fork = Host.BuildFork()[0].forkController;
		Host.ForkStep(fork, 1);
		Host.ForkStep(fork, 1);
		Host.ForkStep(fork, 1);
		Host.ForkStep(fork, -1);
		// The width starts at 0.3 and moves 0.002 per step: 0.3 + 3 × 0.002 − 0.002 = 0.304. Each
		// collider sits at ± that width.
		Assert.Equal(0.304f, fork.forkDist, 4);
		Assert.Equal(-0.304f, fork.leftCollider.transform.localPosition.x, 4);
		Assert.Equal(0.304f, fork.rightCollider.transform.localPosition.x, 4);
		Assert.Equal(-0.304f, fork.leftWallCollider.transform.localPosition.x, 4);
		Assert.Equal(0.304f, fork.rightWallCollider.transform.localPosition.x, 4);
	}

	[Theory]
	[InlineData(0.679f, 1, 0.68f)]
	[InlineData(0.151f, -1, 0.15f)]
	public void ForkWidthClampsAtBothEnds(float width, float axis, float clamped)
	{
		ForkBothControllerCS fork = Host.BuildFork()[0].forkController;
		fork.forkDist = width;
		Host.ForkStep(fork, axis);
		Assert.Equal(clamped, fork.forkDist, 4);
	}

	[Fact]
	public void BothOuterTriggersHoldWithdrawingOneDoesNot()
	{
		ForkLockCS[] triggers = Host.BuildFork();
		ForkBothControllerCS fork = triggers[0].forkController;
		triggers[2].gameObject.SendMessage("OnTriggerEnter");
		Host.ForkStep(fork, 1);
		Assert.Equal(0.302f, fork.forkDist, 4);
		// With one outer trigger entered, +1 still works. With both entered, +1 is held at 0.302,
		// while −1 still narrows the width.
		triggers[3].gameObject.SendMessage("OnTriggerEnter");
		Host.ForkStep(fork, 1);
		Assert.Equal(0.302f, fork.forkDist, 4);
		Host.ForkStep(fork, -1);
		Assert.Equal(0.3f, fork.forkDist, 4);
	}

	[Theory]
	[InlineData("lo", 0.3f)]
	[InlineData("xx", 0.302f)]
	public void OuterTriggerAndItsSlotsContactHoldWithdrawing(string colliderName, float forkDist)
	{
		ForkLockCS[] triggers = Host.BuildFork();
		ForkBothControllerCS fork = triggers[0].forkController;
		triggers[2].gameObject.SendMessage("OnTriggerEnter");
		// A fork contact with a collider named lo, plus the entered trigger, blocks +1. A collider
		// named xx does not.
		Host.Hit(fork.gameObject, 0, "Fork", "OnCollisionStay", colliderName, 0);
		Host.ForkStep(fork, 1);
		Assert.Equal(forkDist, fork.forkDist, 4);
	}

	[Fact]
	public void ResetPutsTheMovedBodyBack()
	{
		ResetCS reset = Host.BuildReset(new Vector3(0, 1, 0));
		foreach (string message in new[] { "EnterArea", "LeaveArea" })
		{
			reset.rigidbody.position = new Vector3(5, -2, 3);
			reset.gameObject.SendMessage(message);
			Assert.Equal(new Vector3(0, 1, 0), reset.rigidbody.position);
		}
	}

	[Fact]
	public void LogPlateGivesPrefabAndPose()
	{
		LogPlateResetCS plate = Host.BuildLogPlate(new Vector3(2, 0.5f, 4));
		plate.transform.position = new Vector3(7, 0, 1);
		plate.transform.rotation = new Quaternion(0, 0.7071f, 0, 0.7071f);
		Assert.Equal("LogPlatePrefab", plate.GetPrefab().name);
		// The start pose is the one given at build, not the moved transform.
		Assert.Equal(new Vector3(2, 0.5f, 4), plate.GetStartPos());
		Assert.Equal(Quaternion.identity, plate.GetStartRot());
	}

	[Fact]
	public void BridgeDragsOnlyPartsBelowZero()
	{
		BridgeSkriptCS bridge = Host.RunBridge(new[] { -0.1f, 0f, 2.5f });
		// Only the part at −0.1 gets 0.9 for both drags. At 0 and above, drag is 0 and angular
		// drag is 0.05.
		Assert.Equal(new[] { 0.9f, 0f, 0f }, bridge.allTrans.ConvertAll(t => t.rigidbody.drag));
		Assert.Equal(new[] { 0.9f, 0.05f, 0.05f }, bridge.allTrans.ConvertAll(t => t.rigidbody.angularDrag));
	}

	[Fact]
	public void PressFasterThanTwoShrinksTheJoint()
	{
		BreakForceDecreaseCS breaking = Host.BuildBreakForce(true);
		// A press of 10 lowers the defaults of 1000 and 500 to 950 and 475.
		Host.Hit(breaking.gameObject, 10, "Untagged", "OnCollisionStay");
		Assert.Equal(950f, breaking.GetComponent<Joint>().breakForce, 2);
		Assert.Equal(475f, breaking.GetComponent<Joint>().breakTorque, 2);
	}

	[Fact]
	public void PressAtTwoOrWithoutJointChangesNothing()
	{
		BreakForceDecreaseCS breaking = Host.BuildBreakForce(true);
		Host.Hit(breaking.gameObject, 2, "Untagged", "OnCollisionStay");
		Assert.Equal(1000f, breaking.GetComponent<Joint>().breakForce);
		// A press of exactly 2 changes nothing, and a hit with no joint must not throw.
		Host.Hit(Host.BuildBreakForce(false).gameObject, 10, "Untagged", "OnCollisionStay");
	}

	[Fact]
	public void InertiaTensorIsCopied()
	{
		Assert.Equal(new Vector3(0.5f, 1, 2), Host.RunInertia(new Vector3(0.5f, 1, 2)).myInertiaTensor);
	}

	[Fact]
	public void DisableOnStartDeactivatesAfterTheFirstFrame()
	{
		DisableOnStartCS disable = Host.Build<DisableOnStartCS>();
		Assert.True(disable.gameObject.activeSelf);
		disable.gameObject.SendMessage("Update");
		Assert.False(disable.gameObject.activeSelf);
	}
}
