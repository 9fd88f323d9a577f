/*
 * Turns numeric status codes into display text. helper maps 32-bit transfer-layer codes to fixed
 * constant names. helperBC maps one-byte device result codes to Chinese messages and prefixes each
 * with the code in hex. Both are pure lookups with no shared state, and unknown codes fall through
 * to a default string instead of throwing.
 */
using System;
using EvroRel.BtypeCounter;
using EvroRel.UsbTransfer;

namespace EvroRel.BtypeCounter
{
  public class ResultHelper
    {
      /// <summary>
      /// Exact-match lookup over the 0xE0000000 series. The codes jump from 0xE0000019 to
      /// 0xE0000020, so 0xE000001A through 0xE000001F return "code not found", like any other value
      /// not listed.
      /// </summary>
      public static String helper(UInt32 code)
        {
            switch (code)
            {
                // Zero is the only code reported as success, and callers that compare text rather
                // than the number must match this exact lower-case string.
                case 0x00000000:
                    return "success";
                case 0xE0000000:
                    return "USER_DEFINE_ERROR";
                case 0xE0000001:
                    return "INSUFFICIENT_MOMORY_AVAILABLE";
                case 0xE0000002:
                    return "HIDD_GETATTRIBUTES_FAIL";
                case 0xE0000003:
                    return "CANNOT_FINDE_THE_DEVICE_SPECIFIED";
                case 0xE0000004:
                    return "SEND_DEVICE_CHECKCODE_FAIL";
                case 0xE0000005:
                    return "GET_DEVICE_CHECKCODE_FAIL";
                case 0xE0000006:
                    return "CHECK_DEVICE_CHECKCODE_FAIL";
                case 0xE0000007:
                    return "CALL_WRITE_DATA_TIMEOUT";
                case 0xE0000008:
                    return "CALL_READ_DATA_TIMEOUT";
                case 0xE0000009:
                    return "ALLOCATE_DEVICE_QUEUE_FAIL";
                case 0xE000000A:
                    return "GET_INPUT_REPORT_SIZE_FAIL";
                case 0xE000000B:
                    return "DELETE_INPUT_QUEUE_FAIL";
                case 0xE000000C:
                    return "UNKNOWFUNCTIONTYPE";
                case 0xE000000D:
                    return "UNKNOWMODETYPE";
                case 0xE000000E:
                    return "SET_CMD_FAIL";
                case 0xE000000F:
                    return "HIDD_SET_FEATURE_FAIL";
                case 0xE0000010:
                    return "DEVICE_BUSY";
                case 0xE0000011:
                    return "GET_CMD_FAIL";
                case 0xE0000012:
                    return "OPEN_EXISTING_RETURNED";
                case 0xE0000013:
                    return "INTERNAL_THREAD_SHUTDOWN_FAIL";
                case 0xE0000014:
                    return "IIC_DEVICEADDRESS_FAIL";
                case 0xE0000015:
                    return "IIC_DATA_FAIL";
                case 0xE0000016:
                    return "IIC_TIMEOUT_FAIL";
                case 0xE0000017:
                    return "INVALID_MODE";
                case 0xE0000018:
                    return "HIDD_GET_FEATURE_FAIL";
                case 0xE0000019:
                    return "IIC_SIZE_ERROR";
                case 0xE0000020:
                    return "UART_WRITE_TIME_OUT";
                case 0xE0000021:
                    return "IIC_INITIAL_FAIL";
                case 0xE0000022:
                    return "DEVICE_BUSY_1";
                case 0xE0000023:
                    return "DEVICE_BUSY_2";
                case 0xE0000024:
                    return "WRITE_DATA_FAIL";
                case 0xE0000025:
                    return "READ_DATA_FAIL";
                case 0xE0000026:
                    return "IIC_SIZE_EXCEEDS_64K";
                case 0xE0000027:
                    return "IIC_TIMEOUT_EXCEEDS_65_SECONDS";
                default:
                    return "code not found";
            }
        }

        /// <summary>
        /// Looks up the byte code and always prepends its two-digit upper-case hex form, so the
        /// caller sees the raw code even for unknown values. 0xE8 and every other value not listed
        /// take the default message.
        /// </summary>
        public static String helperBC(byte code)
        {
            // The starting value is overwritten by every branch, including default, so the empty
            // string never reaches the caller.
            string str = string.Empty;
            switch (code)
            {
                case 0x00:
                    str = "success";
                    break;
                case 0xE1:
                    str = "目标芯片不存在 !请上电或更改\"侦测速率\" !";
                    break;
                case 0xE2:
                    str = "读取目标芯片讯息错误 !";
                    break;
                case 0xE3:
                    str = "型号选择错误 !";
                    break;
                case 0xE4:
                    str = "波特率过高 !";
                    break;
                case 0xE5:
                    str = "时间溢出 !";
                    break;
                case 0xE6:
                    str = "烧录硬件选项失败 !";
                    break;
                case 0xE7:
                    str = "擦除芯片失败 !";
                    break;
                case 0xE9:
                    str = "MA101联结错误,数据通讯没有建立 !";
                    break;
                case 0xEA:
                    str = "MA101设置模式错误 !";
                    break;
                case 0xEB:
                    str = "用户中断停止 !";
                    break;
                default:
                    str = "未知错误 !";
                    break;
            }
            // X2 pads to two digits: code 0x05 gives "0x05:" followed by the default text, and
            // 0x00 gives "0x00:success".
            str = String.Format("0x{0:X2}:", code) + str;
            return str;
        }
    }
}
