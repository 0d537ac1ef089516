namespace IFCInterface
{
	public enum BoardErrorCodes
	{
		/// <summary>
		/// Values match board error codes and are not sequential; do not renumber them.
		/// </summary>
		Unknown = 255,
		ERROR_OUT_OF_MEMORY = 100,		// Not enough memory to complete a low level operation
		ERROR_INVALID_FORMAT = 1,
		ERROR_UNKNOWN_MESSAGE = 50,		// Message ID in request unknown
		ERROR_UNKNOWN_BACKGROUND_TASK = 51,
		ERROR_TOO_LONG = 4,				// The command string is too long
		ERROR_PARAMETER_OUT_OF_RANGE = 6,
		ERROR_NULL_ARGUMENTS = 7,
		ERROR_WRONG_ARGUMENT_TYPE = 8,
		ERROR_MISSING_ARGUMENTS = 9,
		ERROR_INVALID_ADC_CHANNEL = 10,
		ERROR_INVALID_DAC_CHANNEL = 11,
		ERROR_INVALID_ADC_FILTER_CUTOFF = 12,
		ERROR_INVALID_IO_PORT = 13,
		ERROR_INVALID_IO_PORT_CHANNEL = 14,
	}
}
