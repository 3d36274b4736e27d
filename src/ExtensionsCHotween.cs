/*
 * Declares tween directions as distinct power-of-two values, so they can be OR-combined, plus two
 * rotation senses.
 */
using DG.Tweening;
using UnityEngine;

public enum TweenDirection {
	None = 0,
	Left = 1,
	Right = 2,
	Up = 4,
	Down = 8
}

public enum TweenRotationDirection {
	Clockwise,
	CounterClockwise
}
