using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game modes: the game controller starts the gameplay and hands each answer on to it.
/// </summary>
public abstract class GameplayController : MonoBehaviour {
	public GameObject UntouchableOverlay;

	public virtual void Start() {
	}

	public virtual void StartGameplay() {
		SetButtonsEnabled(true);
	}

	public abstract void Correct();

	public abstract void Wrong(List<string> parameters);

	/// <summary>
	/// While input is off, the untouchable overlay lies over the question stages.
	/// </summary>
	public void SetButtonsEnabled(bool enabled) {
		UntouchableOverlay.SetActive(!enabled);
	}
}
