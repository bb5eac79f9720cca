/*
 * Draws fading fire lines into a downscaled texture by adding to its red channel. addLine converts
 * world endpoints to downscaled screen pixels and stores each line with its creation time,
 * duration and slope. addEffects drops expired lines, then for each column along each line adds an
 * intensity taken from intensityOverLifetime to a band lineHeight rows tall, splitting each value
 * between two rows by the fractional height. Start must run before addLine, since it sets the
 * divisor both use.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextureFillerFire : TextureFiller
{
    
    public float heightOffset;

    private int lineHeight;
    public float heightProcent;

    public AnimationCurve intensityOverLifetime;

    private int downScaleModifier;

    private List<FireLine> fireLines = new List<FireLine>();

    // Use this for initialization
    void Start ()
    {
        // A power of two, e.g. a downScaleFactor of 2 divides screen coordinates by 4.
        downScaleModifier = 1 << GetComponent<BackgroundAfterEffect>().downScaleFactor;
		
        // Band height in downscaled pixels: a screen 1080 high, heightProcent 0.05 and a divisor
        // of 4 give 13.
        lineHeight = (int)(Screen.height * heightProcent / downScaleModifier);
    }
	
    public override void addEffects(ref Texture2D texture)
    {
        Color[] colarray = texture.GetPixels();
        float colMod, gradientMod;
        int x, y, yProcent;
        float subMod;

        // Lines past their duration are removed before drawing, so every evaluated age stays
        // within 0 to 1.
        fireLines.RemoveAll((FireLine line) => { return Time.time - line.creationTime > line.duration; });

        foreach (FireLine line in fireLines)
        {
            colMod = intensityOverLifetime.Evaluate((Time.time - line.creationTime) / line.duration);
            subMod = 0f;
            yProcent = (int)line.start.y;
            for (x = (int)line.start.x; x < line.end.x; x++)
            {
                // Columns outside the texture are skipped by the loop condition; rows past the top
                // end the band, and rows below 0 are skipped.
                for (y = 0; y < lineHeight && x >= 0 && x < texture.width; y++)
                {
                    if ((yProcent + y + 1) >= texture.height)
                        break;
                    if ((yProcent + y + 1) < 0)
                        continue;

                    // The row gets (1 - subMod) of the intensity and the row above gets subMod,
                    // e.g. 0.75 and 0.25 when subMod is 0.25.
                    if ((yProcent + y) >= 0)
                        colarray[x + (yProcent + y) * texture.width].r += colMod * (1f - subMod);
                    colarray[x + (yProcent + y + 1) * texture.width].r += colMod * subMod;
                }
                // The slope accumulates per column; its whole part moves the baseline up and the
                // fraction is kept. With gradient 0.4, the third column reaches 1.2, so the line
                // steps up one row and keeps 0.2.
                subMod += line.gradient;
                yProcent += (int)subMod;
                subMod -= (int)subMod;
            }
        }
        // All changed pixels are written back in one call.
        texture.SetPixels(colarray);
    }

    public void addLine(Vector3 start, Vector3 end, float duration)
    {
        start.y += heightOffset;
        end.y += heightOffset;
        // Ordered so start.x is never greater than end.x, letting addEffects walk columns left to
        // right.
        if (start.x > end.x)
        {
            Vector3 swap = start;
            start = end;
            end = swap;
        }

        FireLine line = new FireLine();
        line.start = Camera.main.WorldToScreenPoint(start) / downScaleModifier;
        line.end = Camera.main.WorldToScreenPoint(end) / downScaleModifier;
        // Lines less than one downscaled pixel wide are dropped, which also keeps the gradient
        // division away from zero.
        if ((line.end.x - line.start.x) < 1)
            return;
        line.creationTime = Time.time;
        line.duration = duration;
        line.gradient = (line.end.y - line.start.y) / (line.end.x - line.start.x);
        fireLines.Add(line);
    }

    
}
