/*
 * Checks the guide arrow's effect image: it starts fully opaque, dips to about 0.3 alpha close to
 * one second in, and climbs back to nearly full within the 2.1-second window.
 */
using UnityEngine;
using Xunit;

public class TweenTests : EngineScene
{
    [Fact]
    public void GuideHighlightFlickersBetweenFadedAndFull()
    {
        GuideArrowImg arrow = Create<GuideArrowImg>("GuideArrow");
        Assert.Equal(1f, arrow.EffectImageRect.color.a);

        float lowest = 1f, lowestAt = 0f, highestAfterLowest = 0f;
        float start = Time.time;
        while (Time.time < start + 2.1f)
        {
            EngineHost.Frame();
            float alpha = arrow.EffectImageRect.color.a;
            // A new minimum resets the running peak, so that peak only measures how far the alpha
            // recovers after the lowest point.
            if (alpha < lowest) { lowest = alpha; lowestAt = Time.time - start; highestAfterLowest = 0f; }
            highestAfterLowest = Mathf.Max(highestAfterLowest, alpha);
        }

        Assert.Equal(0.3f, lowest, 1);
        Assert.InRange(lowestAt, 0.9f, 1.1f);
        Assert.True(highestAfterLowest > 0.95f);
    }
}
