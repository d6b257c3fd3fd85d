// Stand-in for Unity's Animator. There is no animation: the Animator is a store of parameters (bool, float,
// int, trigger) with a current state name that CrossFade sets (it switches at once, so no transition is ever
// in progress), and it keeps the root-motion, body, IK and look-at values set on it. The stores are immutable
// maps, so an instantiated copy does not share them with its original. It holds no game knowledge.
using System.Collections.Immutable;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

	public struct AnimatorStateInfo
	{
		internal string name;
		public bool IsName(string name) { return this.name == name; }
	}

	public struct AnimatorTransitionInfo
	{
		internal string name;
		public bool IsName(string name) { return this.name == name; }
	}

	public class Animator : Behaviour
	{
		ImmutableDictionary<string, object> parameters = ImmutableDictionary<string, object>.Empty;
		ImmutableDictionary<AvatarIKGoal, Vector3> ikPositions = ImmutableDictionary<AvatarIKGoal, Vector3>.Empty;
		ImmutableDictionary<AvatarIKGoal, Quaternion> ikRotations = ImmutableDictionary<AvatarIKGoal, Quaternion>.Empty;
		ImmutableDictionary<AvatarIKGoal, float> ikPositionWeights = ImmutableDictionary<AvatarIKGoal, float>.Empty;
		ImmutableDictionary<AvatarIKGoal, float> ikRotationWeights = ImmutableDictionary<AvatarIKGoal, float>.Empty;
		string state = "";
		internal Vector3 lookAtPosition;
		internal float lookAtWeight, lookAtBodyWeight, lookAtHeadWeight, lookAtEyesWeight, lookAtClampWeight;
		public bool applyRootMotion;
		public Vector3 bodyPosition;

		public void SetBool(string name, bool value) { parameters = parameters.SetItem(name, value); }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { parameters = parameters.SetItem(name, value); }
		public void SetInteger(string name, int value) { parameters = parameters.SetItem(name, value); }
		// A trigger stays set until a transition would consume it; there is no state machine to consume it.
		public void SetTrigger(string name) { parameters = parameters.SetItem(name, true); }

		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { name = state }; }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo { name = "" }; }

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions = ikPositions.SetItem(goal, goalPosition); }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return ikPositions.TryGetValue(goal, out v) ? v : Vector3.zero; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights = ikPositionWeights.SetItem(goal, value); }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations = ikRotations.SetItem(goal, goalRotation); }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights = ikRotationWeights.SetItem(goal, value); }
		public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
		{
			lookAtWeight = weight; lookAtBodyWeight = bodyWeight; lookAtHeadWeight = headWeight;
			lookAtEyesWeight = eyesWeight; lookAtClampWeight = clampWeight;
		}
	}
}
