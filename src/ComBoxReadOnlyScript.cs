/*
 * Reads five ASCII device-info fields from memory bank 0x5300 of a node and stores them as one
 * row. ExecuteCommandReadout clears the cached strings and then issues five reads, each with its
 * own start address and byte length, all answered through HandleResponse. HandleResponse picks the
 * field by the reply's address, and the row is added only when the modem field arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommLayerInterface;
using NetworkLayout;

class ComBoxReadOnlyScript : ComBoxReadOnlyScriptBase
{
  /// <summary>
  /// Start addresses within the bank; HandleResponse also uses them as case labels, so each must be
  /// distinct.
  /// </summary>
  private const byte CTC_ID_ADDRESS = 0x4;
  private const byte COMMERCIAL_DESIGNATION_10NC_ADDRESS = 0x21;
  private const byte COMMERCIAL_DESIGNATION_LLC_ADDRESS = 0x31;
  private const byte SW_VERSION_ADDRESS = 0x52;
  private const byte MODEM_HW_SW_VERSION_ADDRESS = 0x6E;

  private const UInt16 COMBOX_MB = 0x5300;

  private string _ctcId;
  private string _10Nc;
  private string _llc;
  private string _swVersion;
  private string _modemHwSwVersion;

  internal ComBoxReadOnlyScript(CommLayer.ICommunicationManager commManager) : base(commManager) { }

  public override List<ushort> UsedMemoryBanks()
  {
    return new List<ushort> { COMBOX_MB };
  }

  /// <summary>
  /// Byte lengths are 4, 11, 11, 8 and 11, in the order CTC id, 10NC, LLC, software version, modem
  /// version.
  /// </summary>
  protected override void ExecuteCommandReadout(NetworkNode node)
  {
    ResetMembers();

    ReadMemoryBank(COMBOX_MB, CTC_ID_ADDRESS, 4, HandleResponse, node);
    ReadMemoryBank(COMBOX_MB, COMMERCIAL_DESIGNATION_10NC_ADDRESS, 11, HandleResponse, node);
    ReadMemoryBank(COMBOX_MB, COMMERCIAL_DESIGNATION_LLC_ADDRESS, 11, HandleResponse, node);
    ReadMemoryBank(COMBOX_MB, SW_VERSION_ADDRESS, 8, HandleResponse, node);
    ReadMemoryBank(COMBOX_MB, MODEM_HW_SW_VERSION_ADDRESS, 11, HandleResponse, node);
  }

  private void HandleResponse(CommunicationMessage message)
  {
    switch (message.Addr)
    {
      case CTC_ID_ADDRESS:
        _ctcId = Encoding.ASCII.GetString(message.Data);
        return;

      case COMMERCIAL_DESIGNATION_10NC_ADDRESS:
        _10Nc = Encoding.ASCII.GetString(message.Data);
        return;

      case COMMERCIAL_DESIGNATION_LLC_ADDRESS:
        _llc = Encoding.ASCII.GetString(message.Data);
        return;

      case SW_VERSION_ADDRESS:
        _swVersion = Encoding.ASCII.GetString(message.Data);
        return;

      // This case breaks instead of returning, so only a modem reply adds the row; any field whose
      // reply has not yet arrived is still the empty string set by ResetMembers.
      case MODEM_HW_SW_VERSION_ADDRESS:
        _modemHwSwVersion = Encoding.ASCII.GetString(message.Data);
        break;

      default:
        return;
    }

    AddDeviceInfoRow(_ctcId, _10Nc, _llc, _swVersion, _modemHwSwVersion);
  }

  private void ResetMembers()
  {
    _ctcId = string.Empty;
    _10Nc = string.Empty;
    _llc = string.Empty;
    _swVersion = string.Empty;
    _modemHwSwVersion = string.Empty;
  }
}
