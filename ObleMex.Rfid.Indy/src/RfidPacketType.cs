/*
 * Lists the packet type codes that RfidPacketFactory reads through RfidPacketCommon.ToPacketType
 * and switches on to choose a packet class. Only four codes get a class of their own, and every
 * other code becomes a plain RfidPacketCommon.
 */
namespace ObleMex.Rfid.Indy
{
    /// <summary>
    /// Values the MAC, accessed within an RfidPacketCommon 'type' attribute.
    /// </summary>
    public enum RfidPacketType
    {
        /// <summary>
        /// After each command started through HST_CMD, RegisterAccess expects this type first and
        /// checks that its command matches.
        /// </summary>
        RFID_PACKET_TYPE_COMMAND_BEGIN = 0x0000,
        /// <summary>
        /// This type closes every command exchange in RegisterAccess, and the exchange throws
        /// unless its status is MacError.Success.
        /// </summary>
        RFID_PACKET_TYPE_COMMAND_END = 0x0001,
        RFID_PACKET_TYPE_ANTENNA_CYCLE_BEGIN = 0x0002,
        RFID_PACKET_TYPE_ANTENNA_BEGIN = 0x0003,
        RFID_PACKET_TYPE_18K6C_INVENTORY_ROUND_BEGIN = 0x0004,
        RFID_PACKET_TYPE_18K6C_INVENTORY = 0x0005,
        RFID_PACKET_TYPE_18K6C_TAG_ACCESS = 0x0006,
        RFID_PACKET_TYPE_ANTENNA_CYCLE_END = 0x0007,
        RFID_PACKET_TYPE_ANTENNA_END = 0x0008,
        RFID_PACKET_TYPE_18K6C_INVENTORY_ROUND_END = 0x0009,
        RFID_PACKET_TYPE_INVENTORY_CYCLE_BEGIN = 0x000A,
        RFID_PACKET_TYPE_INVENTORY_CYCLE_END = 0x000B,
        RFID_PACKET_TYPE_CARRIER_INFO = 0x000C,
        RFID_PACKET_TYPE_RES5 = 0x000D,
        RFID_PACKET_TYPE_COMMAND_ACTIVE = 0x000E,
        /// <summary>
        /// The codes jump to 0x1000 here and later to 0x2000, 0x3000 and 0x4000, so the values are
        /// not contiguous and cannot serve as an array index.
        /// </summary>
        RFID_PACKET_TYPE_RES0 = 0x1000,
        RFID_PACKET_TYPE_RES1 = 0x1001,
        RFID_PACKET_TYPE_RES2 = 0x1002,
        RFID_PACKET_TYPE_RES3 = 0x1003,
        RFID_PACKET_TYPE_18K6C_INVENTORY_ROUND_BEGIN_DIAGS = 0x1004,
        RFID_PACKET_TYPE_18K6C_INVENTORY_ROUND_END_DIAGS = 0x1005,
        RFID_PACKET_TYPE_18K6C_INVENTORY_DIAGS = 0x1006,
        RFID_PACKET_TYPE_RES4 = 0x1007,
        RFID_PACKET_TYPE_INVENTORY_CYCLE_END_DIAGS = 0x1008,
        RFID_PACKET_TYPE_SJC_SCANRESULT = 0x1009,
        RFID_PACKET_TYPE_TX_RANDOM_DATA_STATUS = 0x100A,
        RFID_PACKET_TYPE_CSM_PROTSCHED_SM_STATUS = 0x100B,
        RFID_PACKET_TYPE_CSM_PROTSCHED_LBT_STATUS = 0x100C,
        RFID_PACKET_TYPE_NONCRITICAL_FAULT = 0x2000,
        RFID_PACKET_TYPE_ENGTESTPAT_ZZS = 0x3000,
        RFID_PACKET_TYPE_ENGTESTPAT_FFS = 0x3001,
        RFID_PACKET_TYPE_ENGTESTPAT_W1S = 0x3002,
        RFID_PACKET_TYPE_ENGTESTPAT_W0S = 0x3003,
        RFID_PACKET_TYPE_ENGTESTPAT_BND = 0x3004,
        RFID_PACKET_TYPE_MBP_READ_REG = 0x3005,
        RFID_PACKET_TYPE_GPIO_READ = 0x3006,
        /// <summary>
        /// This type carries the value read by CMD_RDOEM, and RegisterAccess compares its address
        /// with the one requested.
        /// </summary>
        RFID_PACKET_TYPE_OEMCFG_READ = 0x3007,
        RFID_PACKET_TYPE_ENG_RSSI = 0x3008,
        RFID_PACKET_TYPE_ENG_INVSTATS = 0x3009,
        RFID_PACKET_TYPE_ENG_BERTSTRESULT = 0x300A,
        /// <summary>
        /// This type arrives between the begin and end packets of CMD_NV_MEM_UPDATE, and its
        /// MaxLength is what InitiateNonVolatileMemoryUpdate returns.
        /// </summary>
        RFID_PACKET_TYPE_NVMEMUPDCFG = 0x300B,
        RFID_PACKET_TYPE_LPROF_READ_REG = 0x300C,
        RFID_PACKET_TYPE_RES6 = 0x300D,
        RFID_PACKET_TYPE_ENG_XY = 0x300E,
        RFID_PACKET_TYPE_DEBUG = 0x4000
    }
}
