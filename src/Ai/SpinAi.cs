/*
 * Answers each spin request from the AI spin controller with a random cue offset, whose size is
 * chosen by probability and whose direction is random.
 */
using System;
using Interaction;
using Framework;
using UnityEngine;
using Shared;

namespace Ai
{
	public class SpinAi
	{
		private AiSpinController spinController;

		/// <summary>
		/// Seeded with 0, so every new SpinAi draws the same sequence of spins.
		/// </summary>
		private System.Random rand = new System.Random(0);

		public SpinAi(AiSpinController _spinController)
		{
			spinController = _spinController;
			spinController.addEventListener<EventAiSpinStart>(onEventAiSpinStart);
		}

		void onEventAiSpinStart(EventAiSpinStart _e)
		{
			float spinSize = 0;
			// A draw of 2 gives the full radius, 1 gives half of it, and any other value gives no
			// spin.
			int spinProb = RandFunc.randProb(_e.spinUse, 3, rand);
			if (spinProb == 2) spinSize = _e.radius;
			else if (spinProb == 1) spinSize = _e.radius / 2f;
			int spinAng = rand.Next(360);
			float dx = spinSize * Mathf.Cos(spinAng);
			float dy = spinSize * Mathf.Sin(spinAng);
			spinController.aiResult(dx, dy);
		}

		public void destroy()
		{
			spinController.removeEventListener<EventAiSpinStart>(onEventAiSpinStart);
			spinController = null;
			rand = null;
		}
	}
}
