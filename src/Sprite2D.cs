/*
 * Base sprite holding a texture, a position and the rectangle of that texture to draw. Size is
 * kept equal to that rectangle's dimensions times Scale whenever Source or Scale is set.
 * LoadContent must run before Draw, which hands rotation, origin and scale straight to
 * SpriteBatch.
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
    public class Sprite2D
    {
        public Vector2 Position = new Vector2(0, 0);
        private float _scale = 1.0f;
        public string AssetName;
        public Rectangle Size;
        private Texture2D _spriteTexture;
        private Rectangle _source;
        public Rectangle Source
        {
            get 
            {
                return _source;
            }
            set 
            {
                _source = value;
                // Size always starts at (0,0). A 32x32 source at scale 1.5 gives Size 48x48, and
                // fractional results are truncated toward zero.
                Size = new Rectangle(0, 0, (int)(_source.Width * Scale), (int)(_source.Height * Scale));
            }
        }
        public float Scale
        {
            get 
            {
                return _scale;
            }
            set 
            {
                _scale = value;
                // Reads Source back, so Size reflects both values whichever of them was set last.
                Size = new Rectangle(0, 0, (int)(Source.Width * Scale), (int)(Source.Height * Scale));
            }
        }

        public virtual void LoadContent(ContentManager theContentManager, string theAssetName)
        {
            _spriteTexture = theContentManager.Load<Texture2D>(theAssetName);
            AssetName = theAssetName;
            // Defaults to the whole texture; subclasses that show one sheet frame replace Source
            // after this call.
            Source = new Rectangle(0, 0, _spriteTexture.Width, _spriteTexture.Height);
            Size = new Rectangle(0, 0, (int)(_spriteTexture.Width * Scale), (int)(_spriteTexture.Height * Scale));
        }

        public void Update(GameTime theGameTime, Vector2 theSpeed, Vector2 theDirection)
        {
            // Speed and direction multiply component-wise and scale by elapsed seconds: direction
            // (1,0) at speed (100,100) over 0.5 s moves 50 px right.
            Position += theDirection * theSpeed * (float) theGameTime.ElapsedGameTime.TotalSeconds;
        }
        public float Rotation
        {
            get 
            {
                return mRotation;
            }
            set 
            {
                mRotation = value;
            }
        }

        public Vector2 Origin
        {
            get 
            {
                return mOrigin;
            }
            set 
            {
                mOrigin = value;
            }
        }

        private float mRotation;
        private Vector2 mOrigin;

        /// <summary>
        /// Origin is in source-rectangle pixels and is also the pivot for rotation and scaling;
        /// left at (0,0) it is the top-left corner.
        /// </summary>
        public void Draw(SpriteBatch theSpriteBatch)
        {
            // Draw(Texture, Position, Source, Color, Rotation(radians), Origin, Scale, SpriteEffect, layer) 
            theSpriteBatch.Draw(_spriteTexture, Position, Source, Color.White, mRotation, mOrigin, Scale, SpriteEffects.None, 0);
        }
    }
}
