// Missing from the first commit: the interface the char sources implement, written from its implementers (they only expose a read-only char indexer).
namespace App.IO;

public interface ICharSource {
    char this[int index] { get; }
}
