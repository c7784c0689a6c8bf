/*
 * Renders the scene's depth as seen from a light into a 2048-square render target. The constructor
 * picks a 32-bit float surface format if the adapter supports it as a render target, else a 16-bit
 * float format, and builds a depth buffer of the same size. CreateShadowMap swaps in that target,
 * draws the scene's shadow pass from an orthographic light camera, and restores the device. It
 * publishes shadowMap and lightViewProjection for later passes, and DrawShadowMapToScreen needs it
 * to have run first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Doppeldecker.SceneGraph
{
    public class ShadowMapping
    {
        const int shadowMapWidthHeight = 2048;
        RenderTarget2D shadowRenderTarget;
        DepthStencilBuffer shadowDepthBuffer;

        public Texture2D shadowMap;
        public Matrix lightViewProjection;

        public ShadowMapping(GraphicsDevice graphicsDevice) {
            // Texturformat bestimmen
            SurfaceFormat tformat = SurfaceFormat.Unknown;

            // If neither float format is supported, tformat stays Unknown.
            if (GraphicsAdapter.DefaultAdapter.CheckDeviceFormat(DeviceType.Hardware,
                    GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Format,
                    TextureUsage.Linear, QueryUsages.None, ResourceType.RenderTarget,
                    SurfaceFormat.Single))
                tformat = SurfaceFormat.Single;
            else if (GraphicsAdapter.DefaultAdapter.CheckDeviceFormat(DeviceType.Hardware,
                    GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Format,
                    TextureUsage.Linear, QueryUsages.None, ResourceType.RenderTarget,
                    SurfaceFormat.HalfSingle))
                tformat = SurfaceFormat.HalfSingle;

            shadowRenderTarget = new RenderTarget2D(graphicsDevice,
                                shadowMapWidthHeight, shadowMapWidthHeight,
                                1, tformat);

            shadowDepthBuffer = new DepthStencilBuffer(graphicsDevice,
                                shadowMapWidthHeight, shadowMapWidthHeight, DepthFormat.Depth24);
        }

        public void CreateShadowMap(GraphicsDevice graphicsDevice, SceneGraph sg)
        {
            graphicsDevice.SetRenderTarget(0, shadowRenderTarget);
            // The current depth buffer is saved so it can be put back afterwards, while the
            // swapped-in buffer matches the 2048-square target.
            DepthStencilBuffer oldDepthBuffer = graphicsDevice.DepthStencilBuffer;
            graphicsDevice.DepthStencilBuffer = shadowDepthBuffer;

            graphicsDevice.Clear(Color.White);
            graphicsDevice.RenderState.ScissorTestEnable = true;
            // The scissor leaves a one-texel border undrawn, so the edge texels keep the white
            // clear value.
            graphicsDevice.ScissorRectangle = new Rectangle(1, 1,
                shadowRenderTarget.Width - 2, shadowRenderTarget.Height - 2);

            // A 1000 by 1000 box that covers depths from 10 to 10000.
            Matrix lightProjection = Matrix.CreateOrthographic(1000, 1000, 10, 10000);

            // The light sits at the look point plus light0Position, (20, 50, 20) by default, and
            // aims at the look point, so the shadowed area follows the camera target.
            Matrix lightView = Matrix.CreateLookAt(
                    (Vector3.Add(Game1.get().sg.camera.look, GameConstants.light0Position)),
                    Game1.get().sg.camera.look,
                    Vector3.Up);

            lightViewProjection = lightView * lightProjection;

            graphicsDevice.RenderState.CullMode = CullMode.CullClockwiseFace;

            sg.renderShadowMap(sg.camera); 

            graphicsDevice.RenderState.CullMode = CullMode.CullCounterClockwiseFace;

            //restore old states
            graphicsDevice.SetRenderTarget(0, null);
            graphicsDevice.DepthStencilBuffer = oldDepthBuffer;
            graphicsDevice.RenderState.ScissorTestEnable = false;

            // The texture is taken only after the render target has been unset.
            shadowMap = shadowRenderTarget.GetTexture();
        }

        public void DrawShadowMapToScreen(SpriteBatch spriteBatch) {
            spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.SaveState);

            // draw screen
            spriteBatch.Draw(shadowMap, new Rectangle(2, 2, 512, 512), Color.White);

            spriteBatch.End();
        }
    }
}
