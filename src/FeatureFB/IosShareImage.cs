/*
 * Holds a text, link, image and subject bundle and a share method whose body is empty.
 */
using UnityEngine;

namespace FeatureFB{
	public static class IosShareImage {

		public struct ShareData
		{
			public string text ;
			public string url ;
			public string image ;
			public string subject ;
		}

		public static void ShareImage(string imagePath, string message , string subject =""){}

	}
}
