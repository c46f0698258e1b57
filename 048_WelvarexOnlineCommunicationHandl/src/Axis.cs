/*
 * Holds one axis record as a read-only value: the constructor stores eight values and each
 * property returns its field unchanged, with no setters. Nothing in this class changes an axis
 * after it is built, and callers read it through IAxis.
 */
using Welvarex.OnlineCommunicationHandler.Properties;

namespace Welvarex.OnlineCommunicationHandler
{
  internal class Axis : IAxis
  {
    private byte _indexList;
    private uint _indexTree;
    private DriveType _driveType;
    private ushort _id;
    private string _modelNumber;
    private string _serialNumber;
    private string _instancePath;
    private ushort _serviceGroupId;

    /// <summary>
    /// Values are stored as given, with no null or range checks. The first seven parameters follow
    /// the order of TAG_AXIS_INDEXLIST through TAG_AXIS_INSTANCEPATH (2 to 8), and serviceGroupId
    /// has no matching TAG_AXIS tag.
    /// </summary>
    internal Axis(byte indexList, uint indexTree, DriveType driveType, ushort id, string modelNumber, string serialNumber, string instancePath, ushort serviceGroupId)
    {
      this._indexList = indexList;
      this._indexTree = indexTree;
      this._driveType = driveType;
      this._id = id;
      this._modelNumber = modelNumber;
      this._serialNumber = serialNumber;
      this._instancePath = instancePath;
      this._serviceGroupId = serviceGroupId;
    }

    public byte IndexList
    {
      get
      {
        return this._indexList;
      }
    }

    public uint IndexTree
    {
      get
      {
        return this._indexTree;
      }
    }

    public DriveType DriveType
    {
      get
      {
        return this._driveType;
      }
    }

    public ushort ID
    {
      get
      {
        return this._id;
      }
    }

    public string ModelNumber
    {
      get
      {
        return this._modelNumber;
      }
    }

    public string SerialNumber
    {
      get
      {
        return this._serialNumber;
      }
    }

    public string InstancePath
    {
      get
      {
        return this._instancePath;
      }
    }

    public ushort ServiceGroupId
    {
      get
      {
        return this._serviceGroupId;
      }
    }
  }
}
