/*
 * Names two Windows versions, WIN_7 and WIN_8, as enum values 0 and 1.
 */
using System;

namespace Converter {
	public enum OS {
		WIN_7,
		WIN_8,
	}
}
