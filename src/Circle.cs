/*
 * Circle-overlap test: two circles collide when the distance between their centres is at most the
 * sum of their radii.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PieCollect
{
    class Circle
    {
        Vector2 origin;
        float radius;

        public Circle(Vector2 origin, float radius)
        {
            this.origin = origin;
            this.radius = radius;
        }
        public bool Collision(Circle c)
        {
            float distanceInBetween = Vector2.Distance(origin, c.origin);
            // Touching counts as a hit: centres 10 apart with radii 4 and 6 give 10 <= 10, so
            // true.
            return (distanceInBetween <= radius + c.radius);
        }
    }
}
