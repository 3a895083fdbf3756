/*
 * Event payload reporting how many favorites were deleted, fixed at construction.
 */
using System;

namespace CysaDex.Core.BusinessLogic
{
	public class ValidateFavoritesEventArgs : EventArgs
	{
		public Int32 deletedFavoritesCount { get; private set; }

		public ValidateFavoritesEventArgs(Int32 deletedFavoritesCount)
		{
			this.deletedFavoritesCount = deletedFavoritesCount;
		}
	}
}
