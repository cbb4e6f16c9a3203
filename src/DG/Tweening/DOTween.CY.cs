/*
 * Coroutine yield instructions that wait on a DOTween tween: Unity polls keepWaiting each frame
 * and resumes the coroutine once it returns false.
 */
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenCYInstruction
    {
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// Every instruction checks t.active first, so a killed tween ends the wait instead of
            /// blocking the coroutine forever.
            /// </summary>
            public override bool keepWaiting => t.active && !t.IsComplete();
        }

        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }

            /// <summary>
            /// Waits until the tween has played once and position times (completed loops + 1) is
            /// back to 0 or below.
            /// </summary>
            public override bool keepWaiting => t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0);
        }

        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForKill(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting => t.active;
        }

        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }

            /// <summary>
            /// Resumes once CompletedLoops reaches elapsedLoops; with elapsedLoops 0 it never
            /// waits.
            /// </summary>
            public override bool keepWaiting => t.active && t.CompletedLoops() < elapsedLoops;
        }

        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }

            /// <summary>
            /// The product scales position by loop count: position 0.5 with 2 completed loops gives
            /// 0.5 × 3 = 1.5, which is compared with the target.
            /// </summary>
            public override bool keepWaiting => t.active && t.position * (t.CompletedLoops() + 1) < position;
        }

        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public WaitForStart(Tween tween)
            {
                t = tween;
            }

            public override bool keepWaiting => t.active && !t.playedOnce;
        }
    }
}
