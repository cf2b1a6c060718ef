namespace ChannelSelect.Entities
{
	public static class EtsiFrequency
	{
		/// <summary>
		/// Values are in hertz. ByFrequency compares them by exact equality.
		/// </summary>
		public const double Channel4 = 865700000.0;
		public const double Channel7 = 866300000.0;
		public const double Channel10 = 866900000.0;
		public const double Channel13 = 867500000.0;

		public static double[] AllChannels
		{
			get
			{
				return new double[]
				{
					Channel4, Channel7, Channel10, Channel13
				};
			}
		}
	}
}
