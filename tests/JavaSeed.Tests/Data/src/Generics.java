import java.util.List;
import java.util.Map;

public abstract class Generics<E extends Exception> implements Comparable<Generics<E>> {
    public Map<String, List<? super Integer>> table;
    public List<? extends Number>[] lists;

    public abstract <K, V extends K> Map<K, List<V>> group(K key, V[] values) throws E;
}
