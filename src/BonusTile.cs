/*
 * Enumerates tile kinds valued from 8 upward: PlusCoins is 9, BonusChupa 21.
 */
using UnityEngine;

public enum BonusTile
{
	PlusStep = 8,
	PlusCoins,
	AnyCombo,
	BonusRow,
	BonusColumn,
	BonusCross,
	BonusBlowUp,
	BonusGivenLetter,
	BonusX2,
	BonusRemoveDiagonal,
	BonusReshuffle,
	BonusRemoveDiagonalLeft,
	BonusRemoveDiagonalRight,
	BonusChupa

}
