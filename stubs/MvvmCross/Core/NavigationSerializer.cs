// Stands in for MvvmCross 5's navigation serializer (MvvmCross.Core.ViewModels) and text serializer contract
// (MvvmCross.Platform.Platform): how a view-model request travels as text (in an intent, a fragment's arguments).
using System;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform.Platform
{
    public interface IMvxTextSerializer
    {
        T DeserializeObject<T>(string inputText);
        string SerializeObject(object toSerialise);
    }
}

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxNavigationSerializer
    {
        IMvxTextSerializer Serializer { get; }
    }

    public class MvxNavigationSerializer : IMvxNavigationSerializer
    {
        public MvxNavigationSerializer(IMvxTextSerializer serializer)
        {
            Serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
        }

        public IMvxTextSerializer Serializer { get; }
    }
}
