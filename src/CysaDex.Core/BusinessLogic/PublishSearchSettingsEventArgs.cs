/*
 * Event payload holding one formatted search sentence, which is fixed when the payload is
 * constructed.
 */
using System;

namespace CysaDex.Core.BusinessLogic
{
	public class PublishSearchSettingsEventArgs : EventArgs
	{
		public String FormattedSearchSentence { get; private set; }

		public PublishSearchSettingsEventArgs(String Sentence)
		{
			FormattedSearchSentence = Sentence;
		}
	}
}
