/*
 * Moves a flow particle along a cubic Bezier curve and removes it after it arrives. init picks the
 * four control points for one of four routes (to another tile, up to the sky, hovering around this
 * spot, or to a tornado tile), using corePointCalculation, pointMove and optional random jitter.
 * Update advances interpolationProgress by speed per second and evaluates the curve. At the end it
 * hides the renderer and destroys the object once fadeTime has run out. init sets myRender, so it
 * must run before the particle reaches the end of its path.
 */
using UnityEngine;

public class FlowMovement : MonoBehaviour
{
    /// <summary>
    /// The curve's outer control points; firstMainSpline and lastMainSpline are the two inner
    /// points that bend the arc.
    /// </summary>
    private Vector3 flowDepartingRaised;
    private Vector3 flowDestinationRaised;
    private Vector3 firstMainSpline;
    private Vector3 lastMainSpline;
    private Vector3 p0;
    private Vector3 p1;
    private Vector3 p2;
    /// <summary>
    /// adjust1 to adjust4 scale the start-to-end offset when corePointCalculation places the inner
    /// points; moved1 to moved4 are the heights pointMove adds to the four points.
    /// </summary>
    private float adjust1, adjust2, adjust3, adjust4;
    private float moved1, moved2, moved3, moved4;
    private float nt;

    /// <summary>
    /// Progress per second: at 0.5, a trip takes 2 s.
    /// </summary>
    public float speed = 0.5f;
    /// <summary>
    /// Seconds the particle stays, hidden, after it arrives.
    /// </summary>
    public float fadeTime = 1.0f;

    /// <summary>
    /// When true, Update moves the particle even without a flowDestination; the sky and hover
    /// routes set it.
    /// </summary>
    public bool dontTravleToTile = false;

    public enum WhereDoWeGo { sky, anotherTile, hoverThisTile, toTornado }

    private Transform thisTransform;

    public TileScript flowDestination;
    public TileScript flowDeparting;

    private bool isKillTimerSet = false;

    private Renderer myRender;

    /// <summary>
    /// 0 at the start point and 1 at the end point.
    /// </summary>
    public float interpolationProgress = 0;

    private void Awake()
    {
        // AddComponent runs Awake before it returns, so init can already use thisTransform.
        thisTransform = transform;
    }

    public void init(WhereDoWeGo destinationType, TileScript flowSource, TileScript flowDestination = null, float raiseStart = 3.5f, float raiseEnd = 3.5f, bool random = true)
    {
        flowDeparting = flowSource;
        
        switch (destinationType)
        {
            // Example: tiles at x 0 and x 10 at equal height. Both ends are raised to y 3.7. The
            // first inner point lands 40% across, at x 4. The last inner point sits over the
            // destination. pointMove then lifts both inner points to y 4.5.
            case WhereDoWeGo.anotherTile:
                this.flowDestination = flowDestination;

                adjust1 = 0.2f;
                adjust2 = -0.2f;
                adjust3 = 0.4f;
                adjust4 = 0.0f;
                flowDepartingRaised = flowDeparting.transform.position + new Vector3(0f, 3.7f, 0f);
                flowDestinationRaised = this.flowDestination.transform.position + new Vector3(0f, 3.7f, 0f);
                corePointCalculation();
                moved1 = 0.0f;
                moved2 = 0.8f;
                moved3 = 0.8f;
                moved4 = 0.0f;
                // pointMove must follow corePointCalculation, because that call overwrites the
                // inner points' heights.
                pointMove();
                if (random)
                    firstMainSpline += Random.insideUnitSphere * 0.7f;
                break;

            case WhereDoWeGo.sky:
                dontTravleToTile = true;
                adjust1 = -0.8f;
                adjust2 =  0.12f;
                adjust3 =  0.8f;
                adjust4 = 0.3f;
                flowDepartingRaised = flowDeparting.transform.position + new Vector3(0f, 3.7f, 0f);
                // The end point is 23 units above this object, jittered by up to 1 in x and z.
                // pointMove is not used on this route.
                flowDestinationRaised = new Vector3(Random.Range(-1f, 1f), 23f, Random.Range(-1f, 1f)) + this.transform.position;
                corePointCalculation();
                if (random)
                {
                    firstMainSpline += Random.insideUnitSphere * 0.5f;
                    lastMainSpline += Random.insideUnitSphere * 0.5f;
                }
                break;
            
            // Both end points lie around this object, so the particle loops in place.
            // corePointCalculation is not called here; the inner points are set only when random
            // is true.
            case WhereDoWeGo.hoverThisTile:
                dontTravleToTile = true;
                flowDepartingRaised = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f)) + this.transform.position;
                flowDestinationRaised = new Vector3(0f, 0f, 0f) + thisTransform.position;

                if (random)
                {
                    firstMainSpline.y = Random.Range(0f,1f) + thisTransform.position.y;
                    lastMainSpline.y = Random.Range(0f, 1f) + thisTransform.position.y;
                    firstMainSpline.z = Random.Range(-1f, 1f) + thisTransform.position.z;
                    firstMainSpline.x = Random.Range(-1f, 1f) + thisTransform.position.x;
                    lastMainSpline.z = Random.Range(-1f, 1f) + thisTransform.position.z;
                    lastMainSpline.x = Random.Range(-1f, 1f) + thisTransform.position.x;
                }
                break;

            // With all adjusts at zero, each inner point starts on its end point. pointMove then
            // lifts them by 3 and 2 and the destination by 1, and speed 2 makes the trip 0.5 s.
            case WhereDoWeGo.toTornado:
                this.flowDestination = flowDestination;
                
                adjust1 = 0.0f;
                adjust2 = 0.0f;
                adjust3 = 0.0f;
                adjust4 = 0.0f;
                flowDepartingRaised = flowDeparting.transform.position + new Vector3(0f, 3.7f, 0f);
                flowDestinationRaised = this.flowDestination.transform.position + new Vector3(0f, 3.7f, 0f);
                corePointCalculation();
                this.speed = 2.0f;
                moved1 = 0.0f;
                moved2 = 3.0f;
                moved3 = 2.0f;
                moved4 = 1.0f;
                pointMove();
                if (random)
                    firstMainSpline += Random.insideUnitSphere * 2f;
                break;

            default:
                break;
        }
        myRender = renderer;
    }

    /// <summary>
    /// The first inner point's height overshoots the start by adjust1 times the height difference,
    /// and it moves adjust3 of the way toward the destination in x and z. The last inner point is
    /// offset in height by adjust2, and it moves adjust4 of the way back toward the start. On the
    /// sky route, adjust3 0.8 puts the first point 80% across.
    /// </summary>
    public void corePointCalculation()
    {
        firstMainSpline.y = flowDepartingRaised.y + (flowDepartingRaised.y - flowDestinationRaised.y) * adjust1;
        lastMainSpline.y = flowDestinationRaised.y - (flowDepartingRaised.y - flowDestinationRaised.y) * adjust2;
        firstMainSpline.z = flowDepartingRaised.z - (flowDepartingRaised.z - flowDestinationRaised.z) * adjust3;
        firstMainSpline.x = flowDepartingRaised.x - (flowDepartingRaised.x - flowDestinationRaised.x) * adjust3;
        lastMainSpline.z = flowDestinationRaised.z + (flowDepartingRaised.z - flowDestinationRaised.z) * adjust4;
        lastMainSpline.x = flowDestinationRaised.x + (flowDepartingRaised.x - flowDestinationRaised.x) * adjust4;
    }

    /// <summary>
    /// This adds to the current heights, so each call raises the points again.
    /// </summary>
    public void pointMove()
    {
        flowDepartingRaised.y = flowDepartingRaised.y + (moved1);
        firstMainSpline.y = firstMainSpline.y + (moved2);
        lastMainSpline.y = lastMainSpline.y + (moved3);
        flowDestinationRaised.y = flowDestinationRaised.y + (moved4);
    }

    /// <summary>
    /// Lets a caller start or jump the particle part way along its path.
    /// </summary>
    public void setInterpolationTo(float sendInterpolation)
    {
        interpolationProgress = sendInterpolation;
    }

    void Update()
    {
        if (InputController.youWonThegame)
        {
            // After a win, particles drift up 2 units per second, and each is destroyed 8 s later;
            // the flag schedules that Destroy only once.
            thisTransform.position += Vector3.up * Time.deltaTime * 2;
            if (!isKillTimerSet)
            {
                isKillTimerSet = true;
                Destroy(this.gameObject, 8);
            }
            return;
        }
        // Without a destination, a tile-bound particle waits where it is.
        if (!dontTravleToTile && flowDestination == null)
            return;

        interpolationProgress += Time.deltaTime * speed;
        nt = 1 - interpolationProgress;
        // Bernstein form with nt = 1 - t: weights nt³, 3nt²t, 3nt t² and t³. At t 0.5 these are
        // 1/8, 3/8, 3/8 and 1/8.
        thisTransform.position = nt * nt * nt * flowDepartingRaised + nt * nt * 3 * interpolationProgress * firstMainSpline
            + nt * 3 * interpolationProgress * interpolationProgress * lastMainSpline + interpolationProgress * interpolationProgress * interpolationProgress * flowDestinationRaised;

        // Progress is clamped to 1; the arrived particle is hidden and fades out over fadeTime.
        if (1.0f <= interpolationProgress)
        {
            interpolationProgress = 1.0f;
            fadeTime -= Time.deltaTime;
            if (myRender.enabled)
                myRender.enabled = false;
        }

        //and whenever fadeTime drops below zero, destroy this object!
        if (fadeTime <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
