using System.Net.Http;

namespace Refit
{
	/// <summary>
	/// Represents a REST service based on an interface containing
	/// methods decorated with <see cref="HeaderAttribute"/>,
	/// <see cref="GetAttribute"/>, <see cref="PostAttribute"/> or <see cref="PutAttribute"/>
	/// </summary>
	internal interface IRestService
	{
		/// <summary>
		/// Creates a new implementation of the type passed to <see cref="For{T}"/> that uses <paramref name="client"/> for requests
		/// </summary>
		T For<T> (HttpClient client);
	}
}
