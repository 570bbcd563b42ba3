/*
 * An Android view animation that turns a view in 3D about the Y axis, or the X axis when YRotation
 * is false, around a given centre. A Camera moves the view in depth while it turns.
 */
using Android.Graphics;
using Android.Views.Animations;

namespace NorreRex.UI.ControlLayer.Pages.Animations
{
  public class Rotate3dAnimation : Animation
  {
    // Rotation angles from and to.
    float mFromDegrees;
    float mToDegrees;

    //The center of rotation
    float mCenterX;
    float mCenterY;

    //Depth of rotation
    float mDepthZ;

    //Whether or not to reverse the animation
    bool mReverse;

    //Camera
    Camera mCamera;

    /// <summary>
    /// Determine whether y-rotation or x-rotation occurs.
    /// </summary>
    public bool YRotation { get; set; }

    // Constructor
    public Rotate3dAnimation(float fromDegrees, float toDegrees, float centerX, float centerY, float depthZ, bool reverse)
    {
      mFromDegrees = fromDegrees;
      mToDegrees = toDegrees;
      mCenterX = centerX;
      mCenterY = centerY;
      mDepthZ = depthZ;
      mReverse = reverse;
      YRotation = true;
    }

    public override void Initialize(int width, int height, int parentWidth, int parentHeight)
    {
      base.Initialize(width, height, parentWidth, parentHeight);
      // The camera is created here, so ApplyTransformation depends on Initialize being called
      // first.
      mCamera = new Camera();
    }

    protected override void ApplyTransformation(float interpolatedTime, Transformation t)
    {
      float fromDegrees = this.mFromDegrees;
      // This is a linear sweep; for example, going from 0 to 90 degrees at interpolatedTime 0.5
      // gives 45 degrees.
      float degrees = fromDegrees + (this.mToDegrees - fromDegrees) * interpolatedTime;

      float centerX = this.mCenterX;
      float centerY = this.mCenterY;

      Camera camera = this.mCamera;

      Matrix matrix = t.Matrix;

      camera.Save();
      // Without reverse, the depth goes from mDepthZ down to 0; with reverse, it goes from 0 up to
      // mDepthZ. For example, depth 300 at time 0.25 gives 225 or 75.
      if (mReverse)
      {
        camera.Translate(0.0f, 0.0f, mDepthZ * interpolatedTime);
      }
      else
      {
        camera.Translate(0.0f, 0.0f, mDepthZ * (1.0f - interpolatedTime));
      }
      if (YRotation)
      {
        camera.RotateY(degrees);
      }
      else
      {
        camera.RotateX(degrees);
      }
      camera.GetMatrix(matrix);
      camera.Restore();

      // Moving the centre to the origin before the turn and back after it makes the turn pivot on
      // (centerX, centerY), not on the top-left corner.
      matrix.PreTranslate(-centerX, -centerY);
      matrix.PostTranslate(centerX, centerY);
    }
  }
}
