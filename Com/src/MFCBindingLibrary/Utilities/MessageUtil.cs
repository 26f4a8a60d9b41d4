/*
 * Turns exceptions from the Mfi/Felica binding into one-line diagnostic strings. ErrorMessage
 * checks the runtime type and hands off to a formatter for that type. Formatters for coded
 * exceptions turn integer IDs and types into text through MakeCodeText, looking them up in the
 * static tables at the end. The Mfi client and Mfi Felica formatters try the client tables first
 * and fall back to the general Felica tables. Activation and event exceptions reuse the listener
 * and callback formatters, which build an argument list.
 */
using System;
using System.Collections.Generic;

using Com.Torvaria.Mfc;
using Com.Torvaria.Mfc.Mfi;
using MFCCommonLibrary.Exceptions;


namespace MFCBindingLibrary.Utilities
{
	public static class MessageUtil
	{
        /// <summary>
        /// The type tests run in order and the first match wins, so a type that inherits from one
        /// tested earlier is formatted by the earlier branch; keep subclass checks ahead of their
        /// bases when adding cases. Because this is an extension method, a null receiver gets this
        /// far: every `is` test is false, and ex.Message then throws NullReferenceException.
        /// </summary>
        public static string ErrorMessage(this Exception ex)
        {
			if (ex is MfiClientException)
				return MfiClientExceptionMessage((MfiClientException)ex);

			if (ex is FelicaException)
                return FelicaExceptionMessage((FelicaException)ex);

            if (ex is MfiFelicaException)
                return MfiFelicaExceptionMessage((MfiFelicaException)ex);

            if (ex is MfiActivateFelicaException)
                return MfiActivateFelicaExceptionMessage((MfiActivateFelicaException)ex);

            if (ex is MfiStartActivityException)
                return MfiStartActivityExceptionMessage((MfiStartActivityException)ex);

            if (ex is MfiBaseMfiEventException)
                return MfiBaseMfiEventExceptionMessage((MfiBaseMfiEventException)ex);

            if (ex is MfiCardNotFoundException)
                return MfiCardNotFoundExceptionMessage((MfiCardNotFoundException)ex);

            if (ex is MfiException)
                return MfiExceptionMessage((MfiException)ex);

            // Any other exception keeps only its message, e.g. a message "Timeout" gives
            // "UnknownException (detail:Timeout)".
            return "UnknownException (detail:" + ex.Message + ")";
        }

		/// <summary>
		/// Both codes go through the general Felica tables only, e.g. ID 3 and Type 7 give
		/// "FelicaException(id:ID_IO_ERROR(3), type:TYPE_TIMEOUT_OCCURRED(7), message:...)".
		/// </summary>
		public static string FelicaExceptionMessage(FelicaException ex)
        {
            var id = MakeCodeText(ex.ID, FelicaException_Id_Table);
			var type = MakeCodeText(ex.Type, FelicaException_Type_Table);
			var ex_message = ex.Message;

			return $"FelicaException(id:{id}, type:{type}, message:{ex_message})";
        }

		/// <summary>
		/// The ContainsKey checks choose a table: without the fallback, codes shared with the
		/// Felica tables would print as bare numbers. For example, ID 101 gives
		/// ID_GET_ACCOUNT_ERROR(101), ID 3 falls back to ID_IO_ERROR(3), and ID 999 is in neither
		/// table, so it prints as "999".
		/// </summary>
		public static string MfiClientExceptionMessage(MfiClientException ex)
        {
			var id = string.Empty;

			if (MfiClientException_Id_Table.ContainsKey(ex.ID)) {
				id = MakeCodeText(ex.ID, MfiClientException_Id_Table);
            } else {
				id = MakeCodeText(ex.ID, FelicaException_Id_Table);
            }

			var type = string.Empty;

			// Type codes follow the same two-step lookup, so 167 gives TYPE_CARD_NOT_FOUND(167)
			// and 7 falls back to TYPE_TIMEOUT_OCCURRED(7).
			if (MfiClientException_Type_Table.ContainsKey(ex.Type)) {
			    type = MakeCodeText(ex.Type, MfiClientException_Type_Table);
            } else {
				type = MakeCodeText(ex.Type, FelicaException_Type_Table);
			}


			var ex_message = ex.Message;
			return $"MfiClientException(id:{id}, type:{type}, message:{ex_message})";
        }

		/// <summary>
		/// Uses the same client-then-Felica lookup for both ID and Type as
		/// MfiClientExceptionMessage.
		/// </summary>
		public static string MfiFelicaExceptionMessage(MfiFelicaException ex)
		{
			var id = string.Empty;

			if (MfiClientException_Id_Table.ContainsKey(ex.ID))
			{
				id = MakeCodeText(ex.ID, MfiClientException_Id_Table);
			}
			else
			{
				id = MakeCodeText(ex.ID, FelicaException_Id_Table);
			}

			var type = string.Empty;

			if (MfiClientException_Type_Table.ContainsKey(ex.Type))
			{
				type = MakeCodeText(ex.Type, MfiClientException_Type_Table);
			}
			else
			{
				type = MakeCodeText(ex.Type, FelicaException_Type_Table);
			}


			var ex_message = ex.Message;
            return $"MfiClientException(id:{id}, type:{type}, message:{ex_message})";
        }

		/// <summary>
		/// Builds the argument list piece by piece: msg is added only when it is neither null nor
		/// empty, and pid only when it has a value. For example, id 7, msg null and pid 1234 give
		/// "FelicaEventListener#OnError(id:TYPE_USED_BY_OTHER_APP(7), pid:1234)".
		/// </summary>
		public static string FelicaEventListenerErrorMessage(int id, string msg, int? pid)
        {
			// This table numbers its codes on its own scale, so the same number can mean something
			// else elsewhere; 7 here is TYPE_USED_BY_OTHER_APP but TYPE_TIMEOUT_OCCURRED in the
			// Felica type table.
			var id_text = MakeCodeText(id, FelicaEventListenerConsts_Type_Table);
			var arguments = "id:" + id_text;

            if (! string.IsNullOrEmpty(msg) ) {
				arguments = arguments + ", msg:" + msg;
            }

			if (pid != null ) {
				arguments += $", pid:{pid}";
            }

			return "FelicaEventListener#OnError(" + arguments + ")";
        }

		/// <summary>
		/// Works like the listener formatter but has no pid argument; an empty or null msg leaves
		/// just "id:...".
		/// </summary>
		public static string BaseMfiEventCallbackErrorMessage(int id, string? msg)
        {
			var id_text = MakeCodeText(id, BaseMfiEventCallback_Type_Table);
			var arguments = "id:" + id_text;

			if (! string.IsNullOrEmpty(msg)) {
                arguments = arguments + ", msg:" + msg;
            }

			return "BaseMfiEventCallback#OnError(" + arguments + ")";
        }


		/// <summary>
		/// Reuses the listener formatter with the exception's Code, Message and Pid, nesting its
		/// text inside "MfiActivateFelicaException(...)".
		/// </summary>
		public static string MfiActivateFelicaExceptionMessage(MfiActivateFelicaException ex)
        {
			var subMessage = FelicaEventListenerErrorMessage(ex.Code, ex.Message, ex.Pid);
			return "MfiActivateFelicaException(" + subMessage + ")";
        }

		/// <summary>
		/// ResultCode is printed as the raw number, since no table is used here.
		/// </summary>
		public static string MfiStartActivityExceptionMessage(MfiStartActivityException ex)
        {
			return $"MfiStartActivityException(resultCode:{ex.ResultCode}, message:{ex.Message})";
        }

		public static string MfiBaseMfiEventExceptionMessage(MfiBaseMfiEventException ex)
        {
			// Reuses the callback formatter, so Code is looked up in
			// BaseMfiEventCallback_Type_Table.
			var subMessage = BaseMfiEventCallbackErrorMessage(ex.Code, ex.Message);
			return "MfiBaseMfiEventException(" + subMessage + ")";
        }

		public static string MfiCardNotFoundExceptionMessage(MfiCardNotFoundException ex)
        {
			// Cid is printed as-is, with no lookup.
			return $"MfiCardNotFoundException(cid:{ex.Cid}, message:{ex.Message})";
        }


		/// <summary>
		/// ErrorMessage reaches this only after every more specific type test has failed.
		/// </summary>
		public static string MfiExceptionMessage(MfiException ex)
        {
			return "MfiException(message: " + ex.Message + ")";
        }


        /// <summary>
        /// A known code becomes "NAME(code)" and an unknown one just its number, e.g. 12 in
        /// FelicaException_Id_Table gives "ID_PERMISSION_ERROR(12)" and 99 gives "99".
        /// </summary>
        private static string MakeCodeText(int code, Dictionary<int, string> table)
        {
			if (table.ContainsKey(code)) {
				return $"{table[code]}({code})";
			}

            return code.ToString();
        }

		/// <summary>
		/// The tables are built once when the class is first used and are only read afterwards.
		/// Their collection initializers call Add, so a duplicate key would throw during type
		/// initialization and make every method of this class unusable; entries are listed by name,
		/// and their order has no effect on lookup.
		/// </summary>
		static Dictionary<int, string> FelicaException_Id_Table = new Dictionary<int, string>()
        {
			{ 25, "ID_GET_APP_IDENTIFICATION_CODE_ERROR" },
            { 13, "ID_GET_BLOCK_COUNT_INFORMATION_ERROR" },
            { 20, "ID_GET_CONTAINER_ID_ERROR" },
            { 4, "ID_GET_KEY_VERSION_ERROR" },
            { 28, "ID_GET_KEY_VERSION_V2_ERROR" },
            { 9, "ID_GET_NODE_INFORMATION_ERROR" },
            { 10, "ID_GET_PRIVACY_NODE_INFORMATION_ERROR" },
            { 24, "ID_GET_PUSH_NOTIFICATION_LISTENER_ERROR" },
            { 17, "ID_GET_RFS_STATE_ERROR" },
            { 26, "ID_GET_SYSTEM_CODE_LIST_ERROR" },
            { 2, "ID_ILLEGAL_STATE_ERROR" },
            { 3, "ID_IO_ERROR" },
            { 8, "ID_OPEN_ERROR" },
            { 12, "ID_PERMISSION_ERROR" },
            { 21, "ID_PUSH_ERROR" },
            { 5, "ID_READ_ERROR" },
            { 7, "ID_SET_NODECODESIZE_ERROR" },
            { 11, "ID_SET_PRIVACY_ERROR" },
            { 22, "ID_SET_PUSH_NOTIFICATION_LISTENER_ERROR" },
            { 23, "ID_START_ADHOC_ERROR" },
            { 1, "ID_UNKNOWN_ERROR" },
            { 6, "ID_WRITE_ERROR" },
        };

		/// <summary>
		/// Has gaps such as 4 and 22, and codes that fall in a gap print as bare numbers.
		/// </summary>
		static Dictionary<int, string> FelicaException_Type_Table = new Dictionary<int, string>()
        {
			{ 56, "TYPE_ACTIVATE_FAILED" },
            { 48, "TYPE_ACTIVATING_BY_OTHER_APP" },
            { 42, "TYPE_ALREADY_ACTIVATED" },
            { 30, "TYPE_AUTHENTICATE_FAILED" },
            { 12, "TYPE_BLOCK_NOT_FOUND" },
            { 16, "TYPE_CASH_BACK_FAILED" },
            { 18, "TYPE_CHECK_PIN_LIMIT" },
            { 19, "TYPE_CHECK_PIN_OVERRUN" },
            { 27, "TYPE_COMMUNICATION_START_FAILED" },
            { 49, "TYPE_CURRENTLY_ACTIVATING" },
            { 2, "TYPE_CURRENTLY_ONLINE" },
            { 25, "TYPE_DEVICELIST_NOT_SET" },
            { 21, "TYPE_ENABLE_PIN_FAILED" },
            { 63, "TYPE_EXECUTE_FELICA_COMMAND_FAILED" },
            { 55, "TYPE_FELICA_NOT_AVAILABLE" },
            { 24, "TYPE_FELICA_NOT_SET" },
            { 43, "TYPE_GET_BLOCK_COUNT_INFORMATION_FAILED" },
            { 46, "TYPE_GET_CONTAINER_ID_FAILED" },
            { 29, "TYPE_GET_CONTAINER_ISSUE_INFORMATION_FAILED" },
            { 10, "TYPE_GET_KEY_VERSION_FAILED" },
            { 64, "TYPE_GET_KEY_VERSION_V2_FAILED" },
            { 34, "TYPE_GET_NODE_INFORMATION_FAILED" },
            { 35, "TYPE_GET_PRIVACY_NODE_INFORMATION_FAILED" },
            { 51, "TYPE_GET_RFS_STATE_FAILED" },
            { 45, "TYPE_GET_SYSTEM_CODE_LIST_FAILED" },
            { 38, "TYPE_ILLEGAL_METHOD_CALL" },
            { 32, "TYPE_ILLEGAL_NODECODE" },
            { 33, "TYPE_ILLEGAL_PACKET_INDEX" },
            { 50, "TYPE_ILLEGAL_SYSTEMCODE" },
            { 61, "TYPE_INITIATE_ADHOC_ERROR" },
            { 17, "TYPE_INVALID_PIN" },
            { 6, "TYPE_INVALID_RESPONSE" },
            { 54, "TYPE_INVALID_SELECTED_INTERFACE" },
            { 26, "TYPE_LISTENER_NOT_SET" },
            { 60, "TYPE_MFC_NOT_FOUND" },
            { 5, "TYPE_NOT_ACTIVATED" },
            { 37, "TYPE_NOT_CLOSED" },
            { 31, "TYPE_NOT_IC_CHIP_FORMATTING" },
            { 1, "TYPE_NOT_OPENED" },
            { 3, "TYPE_NOT_SELECTED" },
            { 59, "TYPE_NOW_EXECUTING_FALP" },
            { 58, "TYPE_OFFLINE_CANCELED" },
            { 8, "TYPE_OPEN_FAILED" },
            { 13, "TYPE_PIN_NOT_CHECKED" },
            { 15, "TYPE_PURSE_FAILED" },
            { 40, "TYPE_PUSH_FAILED" },
            { 14, "TYPE_READ_FAILED" },
            { 47, "TYPE_REMOTE_ACCESS_FAILED" },
            { 44, "TYPE_RESET_FAILED" },
            { 9, "TYPE_SELECT_FAILED" },
            { 11, "TYPE_SERVICE_NOT_FOUND" },
            { 28, "TYPE_SET_NODECODESIZE_FAILED" },
            { 36, "TYPE_SET_PRIVACY_FAILED" },
            { 53, "TYPE_START_ADHOC_FAILED" },
            { 7, "TYPE_TIMEOUT_OCCURRED" },
            { 39, "TYPE_USED_BY_OTHER_APP" },
            { 20, "TYPE_WRITE_FAILED" },
        };


		/// <summary>
		/// The shown keys (100 to 104) do not overlap the Felica ID keys (1 to 28), so the
		/// client-first lookup order does not change any result for these codes.
		/// </summary>
		static Dictionary<int, string> MfiClientException_Id_Table = new Dictionary<int, string>()
        {
			{ 100, "ID_CARD_ISSUE_ERROR" },
            { 102, "ID_CARD_OPERATION_ERROR" },
            { 101, "ID_GET_ACCOUNT_ERROR" },
            { 104, "ID_GET_UNSUPPORT_MFI_SERVICE_1_CARD_POSITION_ERROR" },
            { 103, "ID_NOT_SUPPORTED_CHIP_ERROR" },
        };

		/// <summary>
		/// The shown keys (150 to 172) do not overlap the Felica type keys (1 to 64), so the
		/// fallback is only ever used for codes missing here.
		/// </summary>
		static Dictionary<int, string> MfiClientException_Type_Table = new Dictionary<int, string>()
        {
			{ 157, "TYPE_CARD_NOT_CACHED" },
			{ 167, "TYPE_CARD_NOT_FOUND" },
			{ 166, "TYPE_GET_LOCAL_CID_LIST_FAILED" },
			{ 162, "TYPE_GET_SE_INFORMATION_FAILED" },
			{ 168, "TYPE_GET_UNSUPPORT_MFI_SERVICE_1_CARD_POSITION_FAILED" },
			{ 165, "TYPE_IDENTIFY_SERVICE_FAILED" },
			{ 158, "TYPE_ILLEGAL_CARD_OPERATION" },
			{ 155, "TYPE_ILLEGAL_LINKAGE_DATA" },
			{ 160, "TYPE_MFICLIENT_ALREADY_STARTED" },
			{ 159, "TYPE_MFICLIENT_CURRENTLY_ONLINE" },
			{ 152, "TYPE_MFICLIENT_NOT_ACTIVATED" },
			{ 151, "TYPE_MFICLIENT_NOT_FOUND" },
			{ 154, "TYPE_MFICLIENT_NOT_STARTED" },
			{ 150, "TYPE_MFICLIENT_REMOTE_ACCESS_FAILED" },
			{ 153, "TYPE_MFICLIENT_STARTED" },
			{ 169, "TYPE_MFI_OFFLINE_CANCELED" },
			{ 163, "TYPE_NOT_SUPPORTED" },
			{ 164, "TYPE_NOT_SUPPORTED_CHIP_ERROR" },
			{ 156, "TYPE_NO_ACCOUNT_INFO" },
            { 161, "TYPE_SE_ACCESS_ERROR" },
            { 172, "TYPE_GET_LOCAL_PARTIAL_CARD_INFO_LIST_FAILED" },
            { 170, "TYPE_ILLEGAL_SERVICEID" },
            { 171, "TYPE_NOT_SUPPORTED_SERVICEID_ERROR" },
		};




		/// <summary>
		/// Used only by FelicaEventListenerErrorMessage, and so also by
		/// MfiActivateFelicaExceptionMessage.
		/// </summary>
		static Dictionary<int, string> FelicaEventListenerConsts_Type_Table = new Dictionary<int, string>()
        {
			{ 3, "TYPE_HTTP_ERROR" },
			{ 2, "TYPE_INTERRUPTED_ERROR" },
			{ 6, "TYPE_INVALID_APP_ERROR" },
			{ 8, "TYPE_MFC_VERSION_ERROR" },
			{ 101, "TYPE_MFICLIENT_NOT_PERMIT" },
			{ 100, "TYPE_MFICLIENT_VERSION_ERROR" },
			{ 4, "TYPE_NOT_FOUND_ERROR" },
			{ 5, "TYPE_REVOKED_ERROR" },
			{ 1, "TYPE_UNKNOWN_ERROR" },
			{ 7, "TYPE_USED_BY_OTHER_APP" },
			{ 9, "TYPE_UTILITY_VERSION_ERROR" },
		};





		/// <summary>
		/// Mostly 200-range codes, plus a few low codes (6, 8, 31, 55) whose names match the Felica
		/// type table entries with the same numbers.
		/// </summary>
		static Dictionary<int, string> BaseMfiEventCallback_Type_Table = new Dictionary<int, string>()
        {
			{ 228, "TYPE_ACCESS_FAILED" },
			{ 218, "TYPE_AGREEMENT_NOT_ACCEPT" },
			{ 208, "TYPE_CARD_NOT_EXIST" },
            { 214, "TYPE_CARD_NOT_UNIQUE" },
            { 212, "TYPE_EXIST_UNKNOWN_CARD" },
            { 207, "TYPE_EXPIRED_MFI" },
            { 55 , "TYPE_FELICA_NOT_AVAILABLE" },
            { 238, "TYPE_GET_DEVICE_IDENTIFICATION_DATA_ERROR" },
            { 205, "TYPE_HTTP_COMMUNICATION_ERROR" },
            { 203, "TYPE_HTTP_ERROR" },
            { 209, "TYPE_ILLEGAL_LINKAGE_DATA" },
            { 224, "TYPE_INITIALIZED_ERROR" },
            { 239, "TYPE_INITIALIZE_UNAVAILABLE" },
            { 237, "TYPE_INSTANCE_NOT_VACANT" },
            { 227, "TYPE_INSUFFICIENT_CHIP_SPACE" },
            { 215, "TYPE_INTERRUPTED_ERROR" },
            { 221, "TYPE_INVALID_CODE_ERROR" },
            { 231, "TYPE_INVALID_ISSUE_INFORMATION" },
            { 230, "TYPE_INVALID_KEY_VERSION" },
            { 210, "TYPE_INVALID_LINKAGE_DATA" },
            { 232, "TYPE_INVALID_OTP" },
            { 226, "TYPE_INVALID_REQUEST_TOKEN" },
            { 6, "TYPE_INVALID_RESPONSE" },
            { 213, "TYPE_ISSUE_LIMIT_EXCEEDED" },
            { 234, "TYPE_ISSUE_LIMIT_PER_ACCOUNT_EXCEEDED" },
            { 235, "TYPE_ISSUE_LIMIT_PER_DEVICE_EXCEEDED" },
            { 31, "TYPE_NOT_IC_CHIP_FORMATTING" },
            { 233, "TYPE_NOT_REISSUABLE" },
            { 223, "TYPE_NOT_SUPPORTED_CHIP_ERROR" },
            { 240, "TYPE_NOT_SUPPORTED_DEVICE_ERROR" },
            { 8, "TYPE_OPEN_FAILED" },
            { 216, "TYPE_OPSRV_ACCOUNT_ERROR" },
            { 219, "TYPE_OPSRV_REQUIRED_LIB_UNAVAILABLE" },
            { 217, "TYPE_OPSRV_RESULT_ERROR" },
            { 236, "TYPE_OTHER_SP_CARD_EXIST" },
            { 202, "TYPE_PROTOCOL_ERROR" },
            { 229, "TYPE_READ_CONDITION_ERROR" },
            { 204, "TYPE_SERVER_CANNOT_RESPOND_ERROR" },
            { 206, "TYPE_SERVER_GENERAL_ERROR" },
            { 225, "TYPE_SE_ACCESS_ERROR" },
            { 211, "TYPE_UNACCEPTABLE_CARD_STATUS" },
            { 200, "TYPE_UNKNOWN_ERROR" },
            { 242, "TYPE_INSUFFICIENT_ALLOCATED_FREE_SPACE" },
            { 243, "TYPE_ISSUE_LIMIT_PER_ACCOUNT_EXCEEDED_BY_MFI" },
		};
    }
}
