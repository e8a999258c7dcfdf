using Xunit;

// Os testes dividem o banco e as pastas da importação: rodam um de cada vez.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
