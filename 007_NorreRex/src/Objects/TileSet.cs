/*
 * Tile set record that holds a name, an owner, a projection link, whether it can be rendered, the
 * renderer name and two stylesheet byte arrays. All of these go to a QueuedObject after the
 * AbstractObject fields and are read back under the same keys.
 */
using System;

namespace NorreRex.Objects
{
  [Serializable]
  public class TileSet : AbstractObject
  {
    public String Name { get; set; }
    public string Owner { get; set; }
    public Guid ProjectionGuid { get; set; }
    public bool IsRenderable { get; set; }
    /// <summary>
    /// Stylesheets are kept as raw bytes: one for rendering and one for development.
    /// </summary>
    public byte[] RenderingStylesheetData { get; set; }
    public string Renderer { get; set; }
    public byte[] DevelopmentStylesheetData { get; set; }
    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("Name", Name);
      queuedObject.Add("Owner", Owner);
      queuedObject.Add("ProjectionGuid", ProjectionGuid);
      queuedObject.Add("IsRenderable", IsRenderable);
      queuedObject.Add("RenderingStylesheetData", RenderingStylesheetData);
      queuedObject.Add("Renderer", Renderer);
      queuedObject.Add("DevelopmentStylesheetData", DevelopmentStylesheetData);
      return queuedObject;
    }

    /// <summary>
    /// Reads the keys in the same types they were written with; GetByteArray restores the two
    /// stylesheet payloads.
    /// </summary>
    public override void LoadFromQueuedObject(QueuedObject _queuedObject)
    {
      base.LoadFromQueuedObject(_queuedObject);
      Name = _queuedObject.GetString("Name");
      Owner = _queuedObject.GetString("Owner");
      ProjectionGuid = _queuedObject.GetGuid("ProjectionGuid");
      IsRenderable = _queuedObject.GetBool("IsRenderable");
      RenderingStylesheetData = _queuedObject.GetByteArray("RenderingStylesheetData");
      Renderer = _queuedObject.GetString("Renderer");
      DevelopmentStylesheetData = _queuedObject.GetByteArray("DevelopmentStylesheetData");
    }

    #endregion IQueueSerializable Members
  }
}
