/*
 * Lists the region identifiers a reader must report before its channels are read or written. The
 * Guid list is parsed from the strings below on first access.
 */
using System;
using System.Collections.Generic;

namespace ChannelSelect.Entities
{
	public class Regions
	{
		private const string Etsi = "a9539133-d894-402f-b8e7-0ff673d18893";
		private const string EtsiV16 = "dc860076-3470-4a4e-8d6e-6af44c761da4";
		private const string IndiaV15 = "8facc859-ee7c-4db6-a383-f2fcd0aaa01d";
		private const string IndiaV16 = "fb2cfad4-0b3d-46ef-aede-6fc1ee1d76d2";
		private const string RussiaV15 = "60b7383d-cf7e-4aa0-a90c-8ac417d7c80b";
		private const string RussiaV16 = "399257fc-5977-4a75-b69d-ee93f0f2c2d6";

		private static IEnumerable<Guid> permittedRegions;

		public static IEnumerable<Guid> PermittedRegions
		{
			get
			{
				// The array is built once, and the same instance is returned on every later call.
				// A malformed string would throw FormatException here, on first use.
				if (permittedRegions == null)
				{
					permittedRegions = new Guid[]
					{
						new Guid(Etsi),
						new Guid(EtsiV16),
						new Guid(IndiaV15),
						new Guid(IndiaV16),
						new Guid(RussiaV15),
						new Guid(RussiaV16)
					};
				}

				return permittedRegions;
			}
		}
	}
}
