/*
 * Defines numeric identifiers for services and the tag values of their messages; ServiceIds counts
 * up from 1, so ReadAxesList is 1 and ClearAMPMultiTurnData is 6.
 */
using Welvarex.OnlineCommunicationHandler.Properties;

namespace Welvarex.OnlineCommunicationHandler
{
  internal enum ServiceIds : int
  {
    ReadAxesList = 1,
    ExecuteCommands,
    ReadCurrentErrorAndWarning,
    ClearCurrentErrorAndWarning,
    ReadDriveStates,
    ClearAMPMultiTurnData
  }

  /// <summary>
  /// Members without a value take the previous value plus one, so TAG_READCURRENTERRORANDWARNING =
  /// 13 makes TAG_CONFLICT 23. Inserting a member mid-run shifts every later implicit value; as
  /// written, all values are distinct.
  /// </summary>
  internal enum ServiceTags : int
  {
    TAG_READAXESLIST = 1,
    TAG_READAXESLISTREPLY = 0x081,
    TAG_AXIS = 0x082,
    TAG_AXIS_INDEXLIST = 2,
    TAG_AXIS_INDEXTREE,
    TAG_AXIS_DRIVETYPE,
    TAG_AXIS_ID,
    TAG_AXIS_MODELNUMBER,
    TAG_AXIS_SERIALNUMBER,
    TAG_AXIS_INSTANCEPATH,
    TAG_EXECUTECMD = 0x083,
    TAG_AXISINDEXLIST = 9,
    TAG_CMD,
    TAG_EXECUTECMDREPLY = 0x084,
    TAG_CMD_REPLY = 11,
    TAG_CMD_ERROR,
    TAG_READCURRENTERRORANDWARNING = 13,
    TAG_READCURRENTERRORANDWARNINGREPLY,
    TAG_CLEARCURRENTERRORANDWARNING,
    TAG_CLEARCURRENTERRORANDWARNINGREPLY,
    TAG_READDRIVESTATES,
    TAG_READDRIVESTATESREPLY,
    TAG_ERRORREPLY,
    TAG_CMD_ABORTED,
    TAG_ABORTED,
    TAG_CLEARAMPMULTITURNDATA,
    TAG_CONFLICT,
    TAG_CLEARAMPMULTITURNDATAREPLY = 0x085
  }

}
