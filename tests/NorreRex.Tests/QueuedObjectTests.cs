/*
 * Builds an item with a type, status, version, start position and one question holding one answer.
 * It turns the item's queued form into bytes and reads those bytes back into a new Item. It then
 * checks that the identity, the scalar fields, the position and the nested answer all come through
 * unchanged.
 */
using System;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using Xunit;

// The core keeps process-wide state (settings, managers, agents): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorreRex.Tests
{
    public class QueuedObjectTests
    {
        [Fact]
        public void ItemSurvivesItsCompressedBytes()
        {
            Item item = new Item();
            item.TypeGuid = Guid.NewGuid();
            item.TypeName = "Pole";
            item.Status = Status.Complete;
            item.VersionNumber = 3;
            item.StartPosition = new Position(45.25, -93.5, 270);
            Question question = new Question(Guid.NewGuid());
            Answer answer = new Answer();
            answer.Value = NamedPropertyValues.Myself;
            answer.ExtendedValue = 2.5;
            question.Answers.Add(answer);
            item.Questions.Add(question);

            // The same true flag goes to both serialising and deserialising, so the bytes are read
            // back with the setting they were written with.
            byte[] bytes = item.GetQueuedObject().SerializeToBytes(true);
            Item loaded = QueuedObject.DeserializeAndGetObject<Item>(bytes, true);

            // The item's Guid is never assigned here, so this checks that the Guid the Item gave
            // itself survives the round trip.
            Assert.Equal(item.Guid, loaded.Guid);
            Assert.Equal(item.TypeGuid, loaded.TypeGuid);
            Assert.Equal("Pole", loaded.TypeName);
            Assert.Equal(Status.Complete, loaded.Status);
            Assert.Equal(3, loaded.VersionNumber);
            Assert.Equal(45.25, loaded.StartPosition.Latitude);
            Assert.Equal(270, loaded.StartPosition.Elevation);
            // Questions and Answers are indexed by Guid here, so this checks that the nested
            // collections kept their keys and not only their contents.
            Answer loadedAnswer = loaded.Questions[question.Guid].Answers[answer.Guid];
            Assert.Equal(NamedPropertyValues.Myself, loadedAnswer.Value);
            Assert.Equal(2.5, loadedAnswer.ExtendedValue);
        }
    }
}
