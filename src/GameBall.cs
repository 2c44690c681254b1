/*
 * Wraps a ball GameObject, its b0 sphere and its shadow, and plays a two-phase removal animation
 * before destroying the object. destroyAnim saves the sphere's colour, scale and position and
 * works out two motion vectors along the given direction. It then chains two 0.1 s linear tweens,
 * and the second one ends by calling destroy.
 */
using UnityEngine;
using Framework;
using Shared;
using Framework.Tweener;
using Bill.Ui;
using Bill.Game;
using Phys;

public class GameBall
{
    private Vector3 pos0;
    private Color col0;
    private Vector3 scl0;
    private Vector3 delta1;
    private Vector3 delta2;
	
    public GameBall(GameObject _ball)
    { 
		ball = _ball.transform;
        sphere = ball.Find("b0");
		
		Transform shadow = ball.Find("shadow");
		// The shadow is offset diagonally by 0.3 ball radii in scaled units.
		shadow.localPosition = new Vector3(1, 0, -1) * (0.3f * BillCamera.SCALE() * PhysWorld.BALL_RADIUS);
    }

    private Transform ball;
    private Transform sphere;
    public GameObject getGameObject() { return ball.gameObject;}
    public Transform getSphere(){ return sphere; }

    public void destroy(object notused = null)
    {
        GameObject.Destroy(ball.gameObject);
    }

    public void destroyAnim(float _dGX, float _dGY)
    {
        ball.Find("shadow").renderer.enabled = false;

        float lx = BillCamera.ax1 * _dGX;
        float ly = BillCamera.ay1 * _dGY;
        // If _dGX and _dGY are both zero, hypLg is 0 and both deltas become NaN.
        float hypLg = Mathf.Sqrt(lx * lx + ly * ly);
        delta1 = new Vector3(lx / hypLg, 0, ly / hypLg) * (13.7f * BillCamera.SCALE());
        // delta2 points back against delta1 and is longer, so the sphere ends up 4*SCALE() units
        // behind its start after both phases.
        delta2 = new Vector3(lx / hypLg, 0, ly / hypLg) * (-17.7f * BillCamera.SCALE());
        col0 = sphere.renderer.material.color;
        scl0 = sphere.localScale;
        pos0 = sphere.position;

        Tweener.addTween(new TweenParams(0, 1, 0.1f, Transition.Type.LINEAR, tweeFirstPhase, null, firstPhaseEnded));
    }

    private void firstPhaseEnded(object notused = null)
    {
        Tweener.addTween(new TweenParams(0, 1, 0.1f, Transition.Type.LINEAR, tweeSecondPhase, null, destroy));
    }

    private void tweeFirstPhase(float _val, object notused = null)
    {
        // In phase one the sphere shrinks to 75% of its size while moving by delta1.
        sphere.localScale = scl0 * (1 - 0.25f * _val);
        sphere.position = pos0 + _val * delta1;
    }


    private void tweeSecondPhase(float _val, object notused = null)
    {
		// In phase two the sphere fades to transparent and shrinks from 75% to 55% of its size.
		col0.a = 1 - _val;
        sphere.renderer.material.color = col0; 
        sphere.localScale = scl0 * (0.75f - 0.2f * _val);
        sphere.position = pos0 + delta1 + _val * delta2;
    }
}
